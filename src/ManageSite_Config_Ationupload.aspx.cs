/*
 * Edits the upload settings of the current site: the upload directory, plus an extension list and
 * a maximum size for pictures, media and other files. The values live in the site node's
 * SiteConfige XML. On the first request they are read into the controls, and GetItem splits each
 * '|'-separated extension list into a list box while the hidden field keeps an unchanged copy.
 * Submit_Click parses the stored XML again, writes back the text boxes and the hidden-field lists
 * with one trailing '|' removed, and saves the serialized document through UpdateNode.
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

public class ManageSite_Config_Ationupload : System.Web.UI.Page
{
    protected TextBox UploadDirectoryName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected ListBox lbImage;
    protected HiddenField hfImage;
    protected TextBox UploadImageTypeMaxSize;
    protected DropDownList UploadImageTypeUnit;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected RegularExpressionValidator RegularExpressionValidator3;
    protected ListBox lbmedia;
    protected HiddenField hfMedia;
    protected TextBox UploadMediaTypeMaxSize;
    protected DropDownList UploadMediaTypeUnit;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected RegularExpressionValidator RegularExpressionValidator5;
    protected ListBox lbfile;
    protected HiddenField hfFile;
    protected TextBox UploadFileTypeMaxSize;
    protected DropDownList UploadFileTypeUnit;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected RegularExpressionValidator RegularExpressionValidator7;
    protected TextBox iwidth;
    protected TextBox iheight;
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


                // Nothing is loaded when the node has no stored configuration, so the controls
                // keep their markup defaults.
                if (!string.IsNullOrEmpty(mnode.SiteConfige))
                {
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(mnode.SiteConfige);
                    XmlNodeList xnl = xd.SelectNodes(@"SiteConfig");
                    UploadDirectoryName.Text = function.GetXmlNode(xnl, "UploadDir");
                    // The list box gets one item per extension and the hidden field keeps the
                    // whole string. For example, "jpg|gif" gives the items jpg and gif and the
                    // hidden value "jpg|gif".
                    GetItem(function.GetXmlNode(xnl, "UploadPicExts"), lbImage);
                    hfImage.Value = function.GetXmlNode(xnl, "UploadPicExts");
                    UploadImageTypeMaxSize.Text = function.GetXmlNode(xnl, "UploadPicMaxSize");
                    GetItem(function.GetXmlNode(xnl, "UploadMdaExts"), lbmedia);
                    hfMedia.Value = function.GetXmlNode(xnl, "UploadMdaExts");
                    UploadMediaTypeMaxSize.Text = function.GetXmlNode(xnl, "UploadMdaMaxSize");
                    GetItem(function.GetXmlNode(xnl, "UploadFileExts"), lbfile);
                    hfFile.Value = function.GetXmlNode(xnl, "UploadFileExts");
                    UploadFileTypeMaxSize.Text = function.GetXmlNode(xnl, "UploadFileMaxSize");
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
                function.UpXmlNode(xnl, "UploadDir", UploadDirectoryName.Text);
                // The saved extension lists come from the hidden fields, not from the list boxes,
                // so whatever the hidden field holds on postback is what gets stored.
                function.UpXmlNode(xnl, "UploadPicExts", TrimLastSeparator(hfImage.Value));
                function.UpXmlNode(xnl, "UploadPicMaxSize", UploadImageTypeMaxSize.Text);
                function.UpXmlNode(xnl, "UploadMdaExts",  TrimLastSeparator(hfMedia.Value));
                function.UpXmlNode(xnl, "UploadMdaMaxSize", UploadMediaTypeMaxSize.Text);
                function.UpXmlNode(xnl, "UploadFileExts", TrimLastSeparator(hfFile.Value));
                function.UpXmlNode(xnl, "UploadFileMaxSize", UploadFileTypeMaxSize.Text);

                mnode.SiteConfige = xd.OuterXml;
                bnbll.UpdateNode(mnode);
                Response.Write("<script>alert('上传文件配置保存成功!');location.href='Ationupload.aspx?nid=" + function.GetSiteID + "';</script>");
            }

        }
    }
    /// <summary>
    /// Removes a single trailing '|', so "jpg|gif|" becomes "jpg|gif" and "jpg||" becomes "jpg|". A
    /// string without a trailing '|' is returned unchanged, and the input must not be null.
    /// </summary>
    private string TrimLastSeparator(string exts)
    {
        if (exts.EndsWith("|"))
        {
            exts = exts.Substring(0, exts.Length - 1);
        }
        return exts;
    }
    /// <summary>
    /// Adds one item per '|'-separated piece, using it as both text and value, without clearing the
    /// list first. Empty pieces become blank items, so an empty string adds one blank item and
    /// "jpg||gif" adds three items.
    /// </summary>
    private void GetItem(string str,ListBox lb)
    {

        string[] data = str.Split('|');
        for (int i = 0; i < data.Length; i++)
        {
            lb.Items.Add(new ListItem(data[i],data[i]));
        }
    }
    /// <summary>
    /// Joins the values of all items with '|' and drops the last separator, so items jpg and gif
    /// give "jpg|gif". An empty list gives an empty string.
    /// </summary>
    private string SetItem(ListBox lb)
    {
        string str = "";
        for (int i = 0; i < lb.Items.Count; i++)
        {
            str = str + lb.Items[i].Value + "|";
        }
        if (str.EndsWith("|"))
        {
            str = str.Substring(0, str.Length - 1);
        }
        return str;
    }
}
