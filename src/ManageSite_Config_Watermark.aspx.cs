/*
 * Edits the image watermark settings of the current site, which are stored with the other site
 * settings in the node's SiteConfige XML. On the first request the XML is parsed and each value is
 * copied into its control. Submit_Click parses the XML again, writes every control back under the
 * same node names and saves the serialized document with UpdateNode. Three handlers show or hide
 * parts of the form: the watermark kind switches between the picture and text panels, position
 * value 10 shows the row with the PX and PY boxes, and the first IsUsed choice shows the settings
 * body.
 */
using System;
using System.Xml;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.BLL;
public class ManageSite_Config_Watermark : System.Web.UI.Page
{
    protected Label Label3;
    protected RadioButtonList Isuse;
    protected TextBox iwidth;
    protected TextBox iheight;
    protected RadioButtonList RadioButtonList1;
    protected RadioButtonList waterType;
    protected TextBox iLogo;
    protected TextBox iAlp;
    protected HtmlGenericControl tu;
    protected TextBox waterWord;
    protected DropDownList WordType;
    protected DropDownList WordStyle;
    protected TextBox WordSize;
    protected TextBox txt_dfg;
    protected HtmlGenericControl zi;
    protected DropDownList localP;
    protected TextBox PX;
    protected TextBox PY;
    protected HtmlTableRow oox;
    protected HtmlGenericControl tbody;
    protected Button Submit;
    protected HtmlForm myForm;
    B_Node bnbll = new B_Node();
    protected void Page_Load(object sender, EventArgs e)
    {
        B_Admin badmin = new B_Admin();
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
                    XmlNodeList xnl = xd.SelectNodes(@"SiteConfig");
                    // Each SelectedValue assignment needs the stored value to match one of the
                    // list's item values.
                    Isuse.SelectedValue = function.GetXmlNode(xnl, "IsUsed");
                    iwidth.Text = function.GetXmlNode(xnl, "imageWidth");
                    iheight.Text = function.GetXmlNode(xnl, "imageHeigh");
                    RadioButtonList1.SelectedValue = function.GetXmlNode(xnl, "WaterClassType");
                    waterType.SelectedValue = function.GetXmlNode(xnl, "WaterClass");
                    iLogo.Text = function.GetXmlNode(xnl, "imgLogo");
                    iAlp.Text = function.GetXmlNode(xnl, "imgAlph");

                    waterWord.Text = function.GetXmlNode(xnl, "WaterWord");
                    WordType.SelectedValue = function.GetXmlNode(xnl, "WaterWordType");
                    WordStyle.SelectedValue = function.GetXmlNode(xnl, "WaterWordStyle");
                    txt_dfg.Text = function.GetXmlNode(xnl, "WaterWordColor");

                    localP.SelectedValue = function.GetXmlNode(xnl, "lopostion");
                    PX.Text = function.GetXmlNode(xnl, "loX");
                    PY.Text = function.GetXmlNode(xnl, "loY");
                    WordSize.Text = function.GetXmlNode(xnl, "WaterWordSize");
                }

            }
        }
        // Runs on every request, postbacks included, so the picture or text panel matches the
        // current watermark kind even when the controls are not reloaded from XML.
        waterType_SelectedIndexChanged(null, null);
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
                function.UpXmlNode(xnl, "imageWidth", iwidth.Text);
                function.UpXmlNode(xnl, "imageHeigh", iheight.Text);
                function.UpXmlNode(xnl, "WaterClassType", RadioButtonList1.SelectedValue);

                function.UpXmlNode(xnl, "WaterClass", waterType.SelectedValue);
                function.UpXmlNode(xnl, "imgLogo", iLogo.Text);
                function.UpXmlNode(xnl, "imgAlph", iAlp.Text);
                function.UpXmlNode(xnl, "WaterWord", waterWord.Text);
                function.UpXmlNode(xnl, "WaterWordType", WordType.SelectedValue);
                function.UpXmlNode(xnl, "WaterWordStyle", WordStyle.SelectedValue);
                function.UpXmlNode(xnl, "WaterWordColor", txt_dfg.Text);

                function.UpXmlNode(xnl, "lopostion", localP.SelectedValue);
                function.UpXmlNode(xnl, "loX", PX.Text);
                function.UpXmlNode(xnl, "loY", PY.Text);
                function.UpXmlNode(xnl, "WaterWordSize", WordSize.Text);

                function.UpXmlNode(xnl, "IsUsed", Isuse.SelectedValue);

                // The whole document is serialized back, so settings from other pages that share
                // SiteConfige are written back along with these.
                mnode.SiteConfige = xd.OuterXml;
                bnbll.UpdateNode(mnode);
                Response.Write("<script>alert('图片水印配置保存成功!');location.href='Watermark.aspx?nid=" + function.GetSiteID + "';</script>");
            }

        }
    }
    protected void waterType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Value 1 shows the picture panel and 2 shows the text panel. Any other value, including
        // an empty selection, leaves both panels as they are.
        if (waterType.SelectedValue == "1")
        {
            tu.Visible = true;
            zi.Visible = false;
        }
        if (waterType.SelectedValue == "2")
        {
            zi.Visible = true;
            tu.Visible = false;
        }
    }
    protected void localP_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (localP.SelectedValue == "10")
        {
            oox.Visible = true;
        }
        else
        {
            oox.Visible = false;
        }
    }
    /// <summary>
    /// Walks the list depth-first and returns the InnerText of the first element with this name
    /// that has a non-empty value, or an empty string if there is none. It only descends into
    /// elements with more than one child, and every node it visits must be an element. For
    /// &lt;SiteConfig&gt;&lt;IsUsed&gt;1&lt;/IsUsed&gt;&lt;loX&gt;5&lt;/loX&gt;&lt;/SiteConfig&gt;
    /// and "loX", the root has two children, so the recursion passes IsUsed, matches loX and
    /// returns "5", which also stops the outer loop.
    /// </summary>
    private string GetXmlNode(XmlNodeList nls, string NodeName)
    {
        string str = "";
        foreach (XmlNode xn in nls)
        {
            XmlElement xe = (XmlElement)xn;
            if (xe.Name == NodeName)
            {
                str = xe.InnerText;
            }
            // The recursive result replaces str, so a matching element that itself has several
            // children yields what its children give, not its own text.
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
    /// Sets the InnerText of the first matching element at each level and stops that level.
    /// Recursion into an earlier multi-child sibling does not stop the caller, so matches in
    /// several branches can all be updated. Elements with a single child are never searched inside.
    /// </summary>
    private void UpXmlNode(XmlNodeList nls, string NodeName, string NodeValue)
    {
        foreach (XmlNode xn in nls)
        {
            XmlElement xe = (XmlElement)xn;
            if (xe.Name == NodeName)
            {
                xe.InnerText = NodeValue;
                break;
            }
            if (xe.ChildNodes.Count > 1)
            {
                UpXmlNode(xe.ChildNodes, NodeName, NodeValue);
            }
        }
    }



    protected void Isuse_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only the first item shows the settings body; any other index, including -1 for no
        // selection, hides it.
        if (Isuse.SelectedIndex == 0)
        {
            tbody.Visible = true;
        }
        else
        {
            tbody.Visible = false;
        }
    }
}
