/*
 * Edits three settings of the current site's configuration, which is kept as an XML string in the
 * node's SiteConfige field. On the first request it loads the node for function.GetSiteID, parses
 * the XML and puts the IndexEx, GeneratedDirectory and IndexTemplate values into the radio list
 * and the two text boxes. Submit_Click reloads the node, writes the control values back under the
 * same names, serializes the whole document into SiteConfige and saves it with UpdateNode. Both
 * steps do nothing when the site id or the stored XML is empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.Common;
using System.Xml;
using EvreTix.Model;
using EvreTix.BLL;

public class ManageSite_Config_Ationcreate : System.Web.UI.Page
{
    protected RadioButtonList IndexEx;
    protected TextBox txtCatalog;
    protected TextBox TextBox1;
    protected Button Submit;
    protected HtmlForm myForm;
    B_Node bnbll = new B_Node();
    protected void Page_Load(object sender, EventArgs e)
    {
        B_Admin badmin = new B_Admin();
        // The login check runs on every request, postbacks included, before any node is read.
        badmin.CheckIsLogin();
        if (!IsPostBack)
        {
            
            string id = function.GetSiteID;
            if (!string.IsNullOrEmpty(id))
            {
                M_Node mnode = bnbll.GetNodeXML(DataConverter.CLng(id));
               

                if (!string.IsNullOrEmpty(mnode.SiteConfige))
                {
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(mnode.SiteConfige);
                    // SelectNodes on the document matches only a root element named SiteConfig, so
                    // a document with any other root gives an empty list.
                    XmlNodeList xnl = xd.SelectNodes(@"SiteConfig");
                    IndexEx.SelectedValue = function.GetXmlNode(xnl, "IndexEx");
                    txtCatalog.Text = function.GetXmlNode(xnl, "GeneratedDirectory");
                    TextBox1.Text = function.GetXmlNode(xnl, "IndexTemplate");    
                }
            }
        }
    }
    protected void Submit_Click(object sender, EventArgs e)
    {
        string id = function.GetSiteID;
        if (!string.IsNullOrEmpty(id))
        {
            M_Node mnode = bnbll.GetNodeXML(DataConverter.CLng(id));

            if (!string.IsNullOrEmpty(mnode.SiteConfige))
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(mnode.SiteConfige);
                XmlNodeList xnl = xd.SelectNodes(@"SiteConfig");
                function.UpXmlNode(xnl, "IndexEx", IndexEx.SelectedValue);
                function.UpXmlNode(xnl, "GeneratedDirectory", txtCatalog.Text);
                function.UpXmlNode(xnl, "IndexTemplate",TextBox1.Text );
               
                mnode.SiteConfige = xd.OuterXml;
                bnbll.UpdateNode(mnode);
                Response.Write("<script>alert('默认生成配置保存成功!');location.href='Ationcreate.aspx?nid=" + function.GetSiteID + "';</script>");
            }
        }
    }
}
