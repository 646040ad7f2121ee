/*
 * Lists the files and folders of the Template folder under the application's physical path in the
 * repFile repeater on the first request, after an admin login check on every request. Choosing the first option of
 * RadioButtonList1 rebinds the listing and shows tableFile, and any other option hides it.
 */
using System;
using System.Web.UI;
using System.Data;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Components;

public partial class ManageSite_Config_SiteTemplate : System.Web.UI.Page
{
    protected string m_UrlReferrer;
    protected int themeID;
    protected string DirPath = string.Empty;//当前目录
    protected string ParentDir = string.Empty;//上一级目录
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.BLL.B_Admin ba = new EvreTix.BLL.B_Admin();
        ba.CheckIsLogin();
        if (!this.Page.IsPostBack)
        {
            string path = "/Template";
            string absPath = Request.PhysicalApplicationPath + path + "/";
            Bind(absPath);
        }
    }
    /// <summary>
    /// Called from the repeater markup: converts the size text with CLng and formats it for
    /// display.
    /// </summary>
    protected string GetSize(string size) {
        return EvreTix.Common.FileSystemObject.ConvertSizeToShow(EvreTix.Common.DataConverter.CLng(size));
    }
    private void Bind(string AbsPath) {
        DataTable dt = EvreTix.Common.FileSystemObject.GetDirectoryInfos(AbsPath, EvreTix.Common.FsoMethod.Array);
        repFile.DataSource = dt;
        repFile.DataBind();
        // Page.DataBind also evaluates page-level binding expressions, not only the repeater's.
        Page.DataBind();
    }
    protected void RadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (RadioButtonList1.SelectedIndex == 0)
        {
            string path = "/Template";
            string absPath = Request.PhysicalApplicationPath + path + "/";
            Bind(absPath);
            tableFile.Visible = true;
            return;
        }
        tableFile.Visible = false;
    }
    
}
