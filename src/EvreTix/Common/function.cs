/*
 * Helpers for the current request: the nid query value, an alert script, finding or setting an
 * element's text by name in an XML tree, and message pages. The three message methods share
 * WriteMsg, which discards the response written so far and ends it.
 */
using System.Web;
using System.Xml;

namespace EvreTix.Common
{
    public static class function
    {
        /// <summary>The site (node) id of the current request: its nid query value.</summary>
        public static string GetSiteID
        {
            get { return HttpContext.Current.Request.QueryString["nid"]; }
        }

        /// <summary>Writes an alert script into the response; the page goes on.</summary>
        public static void JsAlert(string msg)
        {
            // JavaScriptStringEncode escapes quotes and backslashes, so the message stays inside
            // the single-quoted literal.
            HttpContext.Current.Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');</script>");
        }

        /// <summary>
        /// Walks the tree depth first and stops at the first non-empty text found for an element
        /// named NodeName; "" means none. It descends only into elements with more than one child
        /// node.
        /// </summary>
        public static string GetXmlNode(XmlNodeList nls, string NodeName)
        {
            string str = "";
            foreach (XmlNode xn in nls)
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.Name == NodeName)
                {
                    str = xe.InnerText;
                }
                if (xe.ChildNodes.Count > 1)
                {
                    str = GetXmlNode(xe.ChildNodes, NodeName);
                }
                if (!string.IsNullOrEmpty(str))
                {
                    break;
                }
            }
            return str;
        }

        /// <summary>
        /// Sets the first match at each level; break ends only the current level, so matches in
        /// later branches of an outer level are set too.
        /// </summary>
        public static void UpXmlNode(XmlNodeList nls, string NodeName, string NodeValue)
        {
            foreach (XmlNode xn in nls)
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.Name == NodeName)
                {
                    // Setting InnerText replaces the element's children with a single text node.
                    xe.InnerText = NodeValue;
                    break;
                }
                if (xe.ChildNodes.Count > 1)
                {
                    UpXmlNode(xe.ChildNodes, NodeName, NodeValue);
                }
            }
        }

        public static void WriteErrMsg(string msg)
        {
            WriteMsg("错误信息", msg, null);
        }

        public static void WriteErrMsg(string msg, string returnUrl)
        {
            WriteMsg("错误信息", msg, returnUrl);
        }

        public static void WriteSuccessMsg(string msg, string returnUrl)
        {
            WriteMsg("成功信息", msg, returnUrl);
        }

        /// <summary>Replaces the response with a plain message page and ends it, so that nothing after runs.</summary>
        private static void WriteMsg(string title, string msg, string returnUrl)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            // msg goes in as HTML, not encoded, since callers pass <li> items.
            response.Write("<html><head><meta charset=\"utf-8\"/><title>" + title + "</title></head><body><h3>" + title + "</h3><ul>" + msg + "</ul>");
            if (!string.IsNullOrEmpty(returnUrl))
            {
                // The return URL is attribute-encoded; without one there is no link.
                response.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(returnUrl) + "\">返回</a>");
            }
            response.Write("</body></html>");
            response.End();
        }
    }
}
