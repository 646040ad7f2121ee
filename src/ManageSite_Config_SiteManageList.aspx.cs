/*
 * Lists the sites the logged-in administrator manages, and deletes a site together with its files,
 * its content model and its admin assignments. bind builds an in-memory table from the admin's
 * comma-separated ManageNode ids, adding each root node and the nodes GetSiteList returns for it,
 * then binds the table to the grid; paging rebinds the same way. The delete handler takes the node
 * id from the clicked row's data key and removes the folder, the node and the model. It then
 * strips that id from the ManageNode list of every type-2 admin.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Model;
using System.Text;
using EvreTix.Common;
public class ManageSite_Config_SiteManageList : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected GridView gvSiteList;
    protected HtmlForm form1;
    B_Admin babll = new B_Admin();
    B_Node bnbll = new B_Node();
    B_Model bmbll = new B_Model();
    /// <summary>
    /// Defaults to true and is cleared on the first request for any admin whose AdminType is not 1.
    /// </summary>
    protected bool canDelete = true;
    protected void Page_Load(object sender, EventArgs e)
    {
        babll.CheckIsLogin();
        if (!IsPostBack)
        {
            if (babll.GetAdminLogin().AdminType != 1)
            {
                canDelete = false;
            }
            bind();
        }

    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        LinkButton lk = (LinkButton)sender;
        GridViewRow row = (GridViewRow)lk.NamingContainer;


        int nodeid = DataConverter.CLng(gvSiteList.DataKeys[row.RowIndex].Value.ToString());
        // The model id and the site folder are both read from the node, so they must be fetched
        // before DelNode removes it.
        int modelid = DataConverter.CLng(bnbll.GetNodeXML(nodeid).ContentModel);

        string siteDir = Server.MapPath("../../Site" + bnbll.GetDir(nodeid, ""));
        FileSystemObject.Delete(siteDir, FsoMethod.Folder);

        bnbll.DelNode(nodeid);
        bmbll.DelModel(modelid);

        // The four LIKE patterns find the id in the middle, at the start, at the end, or as the
        // whole of a comma list. For id 7 they match "3,7,12", "7,12", "3,7" and "7", but not
        // "17".
        DataTable dt = B_Admin.GetAdminSelect(" * ", " AdminType=2 and (ManageNode like '%," + nodeid + ",%' or ManageNode like '" + nodeid + ",%' or ManageNode like '%," + nodeid + "' or ManageNode='" + nodeid + "')", "");
        if (dt != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                M_AdminInfo minfo = B_Admin.GetAdminByAdminId(DataConverter.CLng(dt.Rows[i]["AdminID"] + ""));
                if (!string.IsNullOrEmpty(minfo.ManageNode))
                {
                    string[] manageNodes = minfo.ManageNode.Split(',');
                    StringBuilder sb = new StringBuilder();
                    for (int j = 0; j < manageNodes.Length; j++)
                    {
                        // Entries are compared as whole strings, so removing 7 from "3,7,17" keeps
                        // 3 and 17.
                        if (manageNodes[j] != nodeid + "")
                        {
                            StringHelper.AppendString(sb, manageNodes[j]);
                        }
                    }
                    minfo.ManageNode = sb.ToString();
                }
                B_Admin.Update(minfo);
            }
        }
        Response.Write("<script>location.href='SiteManageList.aspx'</script>");
    }
    protected void gvSiteList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvSiteList.PageIndex = e.NewPageIndex;
        this.bind();
    }
    protected void bind()
    {
        string str = babll.GetAdminLogin().ManageNode;
        string[] id = str.Split(',');
        DataTable dt = new DataTable();
        dt.Columns.Add(new DataColumn("NodeID", Type.GetType("System.Int32")));
        dt.Columns.Add(new DataColumn("NodeName", Type.GetType("System.String")));
        dt.Columns.Add(new DataColumn("AddTime", Type.GetType("System.String")));
        for (int i = 0; i < id.Length; i++)
        {
            // Each managed id gets its own empty copy of the table layout, so rows can be
            // collected per site and then merged into dt.
            DataTable dtable = dt.Clone();
            M_Node nmodel = bnbll.GetNodeXML(DataConverter.CLng(id[i]));
            DataRow dr = dtable.NewRow();
            dr["NodeID"] = nmodel.NodeID;
            dr["NodeName"] = "<img align=\"absmiddle\" src=\"/ManageSite/Images/site.gif\"/><a href='../Guide/SiteNavigation.aspx?nid=" + nmodel.NodeID + "' target=\"site_left\" >" + nmodel.NodeName + "</a>";
            dtable.Rows.Add(dr);
            if (babll.GetAdminLogin().AdminType == 2 && DataConverter.CLng(id[i]) > 0)
            {
                bnbll.GetSiteList(DataConverter.CLng(id[i]), dtable, 2);
            }
            if (babll.GetAdminLogin().AdminType == 1)
            {
                bnbll.GetSiteList(DataConverter.CLng(id[i]), dtable, 1);
            }
            // Rows with NodeID 0 are skipped, and a row is imported only if no row already in dt
            // has the same NodeID. A node reachable from two managed ids therefore appears once.
            for (int j = 0; j < dtable.Rows.Count; j++)
            {
                if (DataConverter.CLng(dtable.Rows[j]["NodeID"]) != 0)
                {
                    bool isNew = true;
                    for (int n = 0; n < dt.Rows.Count; n++)
                    {
                        if (dtable.Rows[j]["NodeID"].Equals(dt.Rows[n]["NodeID"]))
                        {
                            isNew = false;
                        }

                    }
                    if (isNew == true)
                    {
                        dt.ImportRow(dtable.Rows[j]);
                    }
                }
            }
        }
        // With no rows the grid is not bound at all.
        if (dt.Rows.Count > 0)
        {
            gvSiteList.DataSource = dt;
            gvSiteList.DataBind();
        }
    }
    /// <summary>
    /// Turns the entities &amp;lt;, &amp;quot; and &amp;gt; back into their characters, so
    /// "&amp;lt;b&amp;gt;" becomes "&lt;b&gt;". Other entities such as &amp;amp; are left as they
    /// are.
    /// </summary>
    protected string GetName(string str)
    {
        return str.Replace("&lt;", "<").Replace("&quot;", "\"").Replace("&gt;", ">");
    }
}
