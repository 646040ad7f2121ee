/*
 * Runs the admin page that creates or edits a channel node, which is a sub-site with its own
 * folder. On first load, Page_Load fills the parent-site list from the signed-in admin's managed
 * nodes, fills the channel-admin list and the template listing, and opens either the template step
 * (View 0) or the details step (View 1). btnNext1_Click stores the chosen template row index in
 * ViewState["Tid"]. btnNext2_Click validates the input, builds the node's configuration XML, then
 * either saves a new node with its folders and copied pages, or updates an existing one, moving
 * its folder if the parent changed. In both cases Admin() links the node to an admin according to
 * rblType. ViewState["NodeID"] carries the node id from the query string, or from AddNode, to
 * every later step.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using EvreTix.Common;
using EvreTix.BLL;
using System.Text;
using EvreTix.Model;

public partial class ManageSite_Config_AddSite : System.Web.UI.Page
{
    /// <summary>
    /// Business-logic helpers are created once per request, because ASP.NET builds a new page
    /// instance for every request.
    /// </summary>
    B_Admin babll = new B_Admin();
    B_Node bnbll = new B_Node();
    B_Model bmbll = new B_Model();
    /// <summary>
    /// Holds the mode label shown on the page. Each request starts with the add label, and
    /// Page_Load switches it to the edit label only on a first load that carries an ID query value.
    /// </summary>
    protected string type = "添加";
    B_ModelField bmfbll = new B_ModelField();
    B_Label blbll = new B_Label();
    protected int themeID;
    /// <summary>
    /// Page_Load does all its set-up only on the first GET. Later postbacks rely on ViewState and
    /// on the controls' own state to keep the lists, the selections and NodeID.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        
        babll.CheckIsLogin();
        if (!IsPostBack)
        {
            themeID = 0;
            string path = "/Template";
            string AbsPath = Server.MapPath("/") + path + "/";
            Bind(AbsPath);
            ViewState["NodeID"] = Request.QueryString["ID"];
            // ManageNode is a comma-separated list of node ids. Each id seeds one branch of the
            // parent-site list.
            string nodeIDList = babll.GetAdminLogin().ManageNode;
            string[] nodeIDs = nodeIDList.Split(',');
            DataTable nodeIDsTable = new DataTable();//全部站点以及子站点
            nodeIDsTable.Columns.Add(new DataColumn("NodeID", System.Type.GetType("System.Int32")));
            nodeIDsTable.Columns.Add(new DataColumn("NodeName", System.Type.GetType("System.String")));
            // Each id is collected into its own clone of the table, and only rows whose NodeID is
            // not yet in nodeIDsTable are copied over. If two managed nodes share descendants,
            // each site still appears only once.
            for (int i = 0; i < nodeIDs.Length; i++)
            {
                DataTable dt = nodeIDsTable.Clone();
                // Admins whose RoleList is "1" also process ids that convert to 0 or less. The
                // NodeID != 0 check below still drops any row whose id is 0.
                if (babll.GetAdminLogin().RoleList == "1" || DataConverter.CLng(nodeIDs[i]) > 0)
                {
                    EvreTix.Model.M_Node nodeXML = bnbll.GetNodeXML(DataConverter.CLng(nodeIDs[i]));
                    DataRow dr = dt.NewRow();
                    dr["NodeID"] = nodeXML.NodeID;
                    dr["NodeName"] = "┗" + nodeXML.NodeName;
                    dt.Rows.Add(dr);
                    // The node's own row goes in first with the "┗" prefix, and GetSiteList then
                    // receives the same table dt to fill. The rows keep that order when they are
                    // imported.
                    bnbll.GetSiteList(DataConverter.CLng(nodeIDs[i]), dt);
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        if (DataConverter.CLng(dt.Rows[j]["NodeID"]) != 0)
                        {
                            bool isNew = true;
                            for (int k = 0; k < nodeIDsTable.Rows.Count; k++)
                            {
                                // Both columns are typed Int32, so Equals compares the boxed
                                // integers by value. For example, 5 in dt matches 5 already in
                                // nodeIDsTable.
                                if (dt.Rows[j]["NodeID"].Equals(nodeIDsTable.Rows[k]["NodeID"]))
                                {
                                    isNew = false;
                                }
                            }
                            if (isNew)
                            {
                                nodeIDsTable.ImportRow(dt.Rows[j]);
                            }
                        }
                    }
                }
            }
            if (nodeIDsTable.Rows.Count > 0)
            {
                ddlSite.DataSource = nodeIDsTable;
                ddlSite.DataBind();
                // Admins with AdminType 2 get no top-level option, so they can only place a
                // channel under a site they already manage.
                if (babll.GetAdminLogin().AdminType != 2)
                {
                    ddlSite.Items.Insert(0, new ListItem("无上一级频道", "0"));
                }
            }
            else
            {
                ddlSite.Items.Clear();
                if (babll.GetAdminLogin().AdminType != 2)
                {
                    ddlSite.Items.Add(new ListItem("无上一级频道", "0"));
                }
                else
                {
                    // The value "-1" is the guard that btnNext2_Click checks before doing any
                    // work, so this admin cannot create a channel.
                    ddlSite.Items.Add(new ListItem("不可建立频道", "-1"));
                }
            }

            DataTable dtadmin = babll.GetAdminList();
            // Only admins with AdminType 2 can be picked as a channel's manager. The "0"
            // placeholder inserted at the top is rejected later when rblType is "2".
            DataRow[] adminDatarow = dtadmin.Select(" AdminType=2");
            for (int i = 0; i < adminDatarow.Length; i++)
            {
                ddlAdminList.Items.Add(new ListItem(adminDatarow[i]["AdminName"].ToString(), adminDatarow[i]["AdminID"].ToString()));
            }
            ddlAdminList.Items.Insert(0, new ListItem("请选择管理员", "0"));


            MultiView1.ActiveViewIndex = 0;
            // In edit mode the folder name is locked, the step jumps straight to View 1, and the
            // admin choice defaults to "pick an existing admin".
            if (Request.QueryString["ID"] != null)
            {
                type = "修改";
                btnNext2.Text = "修 改";
                EvreTix.Model.M_Node nodeinfo = bnbll.GetNodeXML(DataConverter.CLng(Request.QueryString["ID"]));
                ddlSite.SelectedValue = nodeinfo.ParentID.ToString();
                txtFileName.Text = nodeinfo.NodeDir;
                txtFileName.Enabled = false;
                txtSite.Text = nodeinfo.NodeName;
                rblType.SelectedValue = "2";
                MultiView1.ActiveViewIndex = 1;
            }
            // Called directly with null arguments so that the admin input rows match the radio
            // selection that was just set. The handler ignores both arguments.
            rblType_SelectedIndexChanged(null, null);
            if (Request.QueryString["page"] != null)
            {
                // A page query value overrides the view chosen above. A value that does not
                // convert falls to whatever DataConverter.CLng returns for it.
                MultiView1.ActiveViewIndex = DataConverter.CLng(Request.QueryString["page"] + "");

                if (Request.QueryString["tid"] != null)
                {
                    ViewState["Tid"] = Request.QueryString["tid"];
                }
            }

        }
    }

    protected void btnNext2_Click(object sender, EventArgs e)
    {
        // "-1" is the only option offered when this admin may not create channels, so nothing
        // happens in that case.
        if (ddlSite.SelectedValue != "-1")
        {
            babll.GetAdminLogin();

            // flag collects the result of every check, so one click can show several alerts. The
            // duplicate-site-name check is the only one that returns at once.
            bool flag = true;
            if (rblType.SelectedValue == "1")
            {
                // When rblType is "1" a new admin is created, so a name and a password are
                // required. Manager_Validator must also confirm the name is used by neither an
                // admin nor a front-end user.
                if (!string.IsNullOrEmpty(txtName.Text) && !string.IsNullOrEmpty(txtPwd.Text))
                {
                    if (!Manager_Validator())
                    {
                        function.JsAlert("管理员名或前台用户名重复！");
                        flag = false;
                    }

                }
                else
                {
                    function.JsAlert("管理员名和密码不能为空！请输入！");
                    flag = false;
                }
                if (string.IsNullOrEmpty(txtPwd.Text.Trim()))
                {
                    function.JsAlert("密码不能为空");
                    flag = false;
                }
                else
                {
                    string Password = txtPwd.Text.Trim();
                    // The length is measured after Trim, so a password of "  abcde  " counts as 5
                    // characters and is rejected.
                    if (Password.Length < 6)
                    {
                        function.JsAlert("密码长度不能少于6位");
                        flag = false;
                    }
                }
            }
            if (rblType.SelectedValue == "2")
            {
                if (ddlAdminList.SelectedValue == "0")
                {
                    function.JsAlert("请选择管理员");
                    flag = false;
                }
            }

            // The folder and name checks run only when adding a node. In edit mode the folder name
            // cannot be changed, and the node keeps its existing name.
            if (Request.QueryString["ID"] == null)
            {
                //判断文件夹是否已经存在
                if (System.IO.Directory.Exists(Server.MapPath("/Site" + bnbll.GetDir(DataConverter.CLng(ddlSite.SelectedValue), "") + "/" + txtFileName.Text)))
                {
                    function.JsAlert("文件夹已存在！请重新输入存放文件夹名！");
                    flag = false;
                }
                //判断站点名是否存在
                if (bnbll.CheckSiteName(txtSite.Text, ddlSite.SelectedValue))
                {
                    function.JsAlert("频道名称已经存在！请重新输入频道名！");
                    flag = false;
                    return;
                }
            }
            if (flag == true)
            {
                EvreTix.Model.M_Node node = new EvreTix.Model.M_Node();
                node.NodeName = txtSite.Text;
                node.NodeDir = txtFileName.Text;
                node.NodeBySite = 5;
                node.NodeType = 5;
                node.Tips = "";
                node.NodeUrl = "";
                node.NodeListUrl = "";
                node.NodePic = "";
                node.Description = "";
                node.Meta_Keywords = "";
                node.Meta_Description = "";
                node.ListTemplateFile = "";
                node.IndexTemplate = "";
                node.LastinfoTemplate = "";
                node.HotinfoTemplate = "";
                node.ProposeTemplate = "";
                node.ContentModel = "";
                node.Custom = "";
                node.OpenTypeTrue = "";
                node.ItemOpenTypeTrue = "";
                node.AuditNodeList = "";
                node.ParentID = DataConverter.CLng(ddlSite.SelectedValue);
                // The depth comes from the selected parent, and ParentID is set from the same
                // drop-down value just above.
                node.Depth = bnbll.GetDepth(DataConverter.CLng(ddlSite.SelectedValue));
                string SiteFolders = bnbll.GetDir(node.ParentID, "");
                // A trailing backslash is removed from the parent's folder path before the path is
                // mapped and joined with further "/" segments.
                if (SiteFolders.EndsWith("\\"))
                    SiteFolders = SiteFolders.Substring(0, SiteFolders.Length - 1);
                string AppPath = Server.MapPath("/Site/" + SiteFolders);//配置文件生成路径
                System.Xml.XmlDocument siteXMLDoc = new System.Xml.XmlDocument();
                // Site.config is loaded as a template, and only the in-memory copy is edited. The
                // edited XML goes into node.SiteConfige, and the file on disk is not written back.
                siteXMLDoc.Load(Server.MapPath("/Config/Site.config"));
                System.Xml.XmlNodeList siteConfigNodes = siteXMLDoc.SelectSingleNode("SiteConfig").ChildNodes;
                foreach (XmlNode xn in siteConfigNodes)
                {
                    XmlElement xe = (XmlElement)xn;
                    switch (xe.Name)
                    {
                        case "SiteInfo":
                            UpXml(xe, "SiteName", txtSite.Text);
                            UpXml(xe, "SiteTitle", txtSite.Text);
                            // The base URL is read from the unedited config. If it lacks a
                            // trailing slash, one is added, and any "//" in the
                            // "Site"+folders+"/"+dir suffix collapses to "/". For example, base
                            // "root", folders "/a" and dir "b" give "root/Site/a/b".
                            string SiteUrl = EvreTix.Common.function.GetXmlNode(siteConfigNodes, "SiteUrl");
                            if (!SiteUrl.EndsWith("/") && !SiteUrl.EndsWith("\\"))
                            {
                                SiteUrl += "/";
                            }
                            UpXml(xe, "SiteUrl", SiteUrl + ("Site" + SiteFolders + "/" + node.NodeDir + "").Replace("//", "/"));
                            break;
                        case "WaterMarkConfig":
                            UpXml(xe, "Text", txtSite.Text);
                            break;
                        case "SiteOption":
                            // Each site path is turned into a path relative to the web root. For
                            // example, with root "C:\w\" and AppPath "C:\w\Site\a", dir "b" gives
                            // "C:\w\Site\a/b/Template", then "C:\w\Site\a\b\Template", and finally
                            // "\Site\a\b\Template".
                            UpXml(xe, "TemplateDir", (AppPath + "/" + node.NodeDir + "/Template").Replace("/", "\\").Replace(Server.MapPath("/"), "\\").Replace("\\\\", "\\"));
                            UpXml(xe, "UploadDir", (AppPath + "/" + node.NodeDir + "/UserUpload").Replace("/", "\\").Replace(Server.MapPath("/"), "\\").Replace("\\\\", "\\"));
                            UpXml(xe, "JS", (AppPath + "/" + node.NodeDir + "/JS").Replace("/", "\\").Replace(Server.MapPath("/"), "\\").Replace("\\\\", "\\"));
                            UpXml(xe, "StylePath", (AppPath + "/" + node.NodeDir + "/Skin").Replace("/", "\\").Replace(Server.MapPath("/"), "\\").Replace("\\\\", "\\"));
                            UpXml(xe, "ManageDir", "/ManageSite");
                            break;
                    }
                }
                XmlDocument waterConfigXmlDoc = new XmlDocument();
                waterConfigXmlDoc.Load(Server.MapPath("/Config/WaterConfig.config"));
                XmlElement rootElem = siteXMLDoc.DocumentElement;
                XmlNode waterConfigNode = waterConfigXmlDoc.SelectSingleNode("WaterModuleConfig").SelectSingleNode("WaterConfig");
                // The WaterConfig node belongs to another XmlDocument, so it must be imported into
                // siteXMLDoc before AppendChild will accept it.
                XmlNode importedWaterConfig = siteXMLDoc.ImportNode(waterConfigNode, true);
                rootElem.AppendChild(importedWaterConfig);
                node.SiteConfige = rootElem.OuterXml;

                if (Request.QueryString["ID"] == null)
                {
                    // AddNode's return value becomes the node id used for web.config, template
                    // copying and Admin(). Files and the admin link are created only when that id
                    // is above 0.
                    ViewState["NodeID"] = bnbll.AddNode(node); //加到站点基本信息数据表中

                    bnbll.AddNodeXML(node);//把信息添加到缓存文件中

                    if (DataConverter.CLng(ViewState["NodeID"]) > 0)
                    {
                        #region 生成文件

                        EvreTix.Common.FileSystemObject.IsExistCategoryDirAndCreate(AppPath, System.Web.HttpContext.Current);
                        EvreTix.Common.FileSystemObject.Create(AppPath + "/" + node.NodeDir, EvreTix.Common.FsoMethod.Folder);
                        EvreTix.Common.FileSystemObject.Create(AppPath + "/" + node.NodeDir + "/Comments", EvreTix.Common.FsoMethod.Folder);
                        EvreTix.Common.FileSystemObject.Create(AppPath + "/" + node.NodeDir + "/Template", EvreTix.Common.FsoMethod.Folder);
                        EvreTix.Common.FileSystemObject.Create(AppPath + "/" + node.NodeDir + "/Skin", EvreTix.Common.FsoMethod.Folder);
                        EvreTix.Common.FileSystemObject.Create(AppPath + "/" + node.NodeDir + "/JS", EvreTix.Common.FsoMethod.Folder);
                        EvreTix.Common.FileSystemObject.Create(AppPath + "/" + node.NodeDir + "/UserUpload", EvreTix.Common.FsoMethod.Folder);
                        EvreTix.Common.FileSystemObject.Create(AppPath + "/" + node.NodeDir + "/web.config", EvreTix.Common.FsoMethod.File);
                        // Each channel folder gets its own web.config, whose NodeID appSetting
                        // holds the new id.
                        string _sContent = string.Concat("<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"NodeID\" value=\"", ViewState["NodeID"], "\"/></appSettings></configuration>");
                        EvreTix.Common.FileSystemObject.WriteFile(AppPath + "/" + node.NodeDir + "/web.config", _sContent);

                        //复制站点模板文件到频道下面
                        if (ViewState["Tid"] != null)
                        {
                            string tmpPath = "/Template";
                            string AbsPath = Server.MapPath(tmpPath);

                            // The listing is built with the same filter and the same sort as Bind.
                            // The stored Tid is read as a zero-based row index into it, so both
                            // listings must stay in step, or the wrong template, or none, is
                            // copied.
                            DataTable tmplDir = EvreTix.Common.FileSystemObject.GetDirectoryInfos(AbsPath, EvreTix.Common.FsoMethod.SpecifiedFileFolderSorting);
                            DataTable dth = tmplDir.Clone();
                            DataRow[] dr1 = tmplDir.Select(" Name<>'SiteTemplate' ");
                            for (int i = 0; i < dr1.Length; i++)
                            {
                                dth.ImportRow(dr1[i]);
                            }

                            int siteTempl = DataConverter.CLng(ViewState["Tid"]);

                            // An index past the last row makes the DataRowCollection indexer
                            // throw.
                            DataTable chooseTmpl = EvreTix.Common.FileSystemObject.GetDirectoryInfos(AbsPath +"/" + dth.Rows[siteTempl]["name"], EvreTix.Common.FsoMethod.SpecifiedFileFolderSorting);
                            for (int i = 0; i < chooseTmpl.Rows.Count; i++)
                            {
                                // Rows of type "2" are copied as files and rows of type "1" as
                                // whole directories, all into the channel's Template folder.
                                if (chooseTmpl.Rows[i]["type"].ToString() == "2")
                                {
                                    EvreTix.Common.FileSystemObject.CopyFile(AbsPath + "\\" + dth.Rows[siteTempl]["name"] + "\\" +
                                       chooseTmpl.Rows[i]["name"].ToString(), AppPath + "\\" + node.NodeDir + "\\Template\\" + chooseTmpl.Rows[i]["name"].ToString());
                                }
                                if (chooseTmpl.Rows[i]["type"].ToString() == "1")
                                {
                                    EvreTix.Common.FileSystemObject.CopyDirectory(AbsPath + "\\" + dth.Rows[siteTempl]["name"] + "\\" +
                                        chooseTmpl.Rows[i]["name"].ToString(), AppPath + "\\" + node.NodeDir + "\\Template\\" + chooseTmpl.Rows[i]["name"].ToString());
                                }
                            }
                        }
                        //复制首页 栏目列表,内容页
                        EvreTix.Common.FileSystemObject.CopyFile(Server.MapPath("/Site/source/ColumnList.aspx"), AppPath + "/" + node.NodeDir + "\\ColumnList.aspx");
                        EvreTix.Common.FileSystemObject.CopyFile(Server.MapPath("/Site/source/Content.aspx"), AppPath + "/" + node.NodeDir + "\\Content.aspx");
                        EvreTix.Common.FileSystemObject.CopyFile(Server.MapPath("/Site/source/CounterLink.aspx"), AppPath + "/" + node.NodeDir + "\\CounterLink.aspx");
                        EvreTix.Common.FileSystemObject.CopyFile(Server.MapPath("/Site/source/Default.aspx"), AppPath + "/" + node.NodeDir + "\\Default.aspx");
                        EvreTix.Common.FileSystemObject.CopyFile(Server.MapPath("/Site/source/NodePage.aspx"), AppPath + "/" + node.NodeDir + "\\NodePage.aspx");
                        EvreTix.Common.FileSystemObject.CopyFile(Server.MapPath("/Comments/CommentFor.aspx"), AppPath + "\\" + node.NodeDir + "\\Comments\\CommentFor.aspx");

                        // Admin() runs only after the node and its files exist, so
                        // ViewState["NodeID"] already holds the new id.
                        Admin();
                        Response.Write("<script>alert('频道添加成功！');location.href='SiteManageList.aspx'</script>");
                        #endregion

                    }
                }
                else
                {
                    node.NodeID = DataConverter.CLng(ViewState["NodeID"]);
                    string fields = " * ";
                    // The four LIKE patterns find the id in the middle, at the start, at the end,
                    // or as the whole of a ManageNode list. For id 7 they match ",7,", "7,…",
                    // "…,7" and "7". Matching on whole entries means id 17 is not caught.
                    string condition = " AdminType=2 and (ManageNode like '%," + node.NodeID +
                                       ",%' or ManageNode like '" + node.NodeID +
                                       ",%' or ManageNode like '%," + node.NodeID +"' or ManageNode='" + node.NodeID + "')";
                    //记录该栏目管理员的Node列表
                    DataTable AdminNodeList= B_Admin.GetAdminSelect(fields, condition, "");
                    if (AdminNodeList != null && AdminNodeList.Rows.Count > 0)
                    {
                        for (int i = 0; i < AdminNodeList.Rows.Count; i++)
                        {
                            EvreTix.Model.M_AdminInfo minfo = B_Admin.GetAdminByAdminId(DataConverter.CLng(AdminNodeList.Rows[i]["AdminID"] + ""));//旧管理员的节点列表
                            if (!string.IsNullOrEmpty(minfo.ManageNode))
                            {
                                // Every entry equal to this node's id is removed, and the
                                // remaining entries are appended back through
                                // StringHelper.AppendString. This unlinks the node from every
                                // channel admin before Admin() links the newly chosen one.
                                string[] str = minfo.ManageNode.Split(',');
                                StringBuilder s = new StringBuilder();
                                for (int j = 0; j < str.Length; j++)
                                {
                                    if (str[j] != ViewState["NodeID"] + "")
                                    {
                                        EvreTix.Common.StringHelper.AppendString(s, str[j]);
                                    }
                                }
                                minfo.ManageNode = s.ToString();
                            }
                            B_Admin.Update(minfo);
                        }
                    }
                    Admin();
                    // The stored node is read before UpdateNode runs, so its ParentID is still the
                    // old parent and can be compared with the new one.
                    EvreTix.Model.M_Node nodeinfo = bnbll.GetNodeXML(node.NodeID);
                    if (nodeinfo.ParentID != node.ParentID)
                    {
                        
                        AppPath = "";
                        string oldpath = "";
                        // The two branches differ only in how the new path is joined: without a
                        // "/" when the new parent is 0, and with one otherwise. The old path is
                        // built the same way in both.
                        if (node.ParentID == 0)
                        {
                            oldpath = Server.MapPath("/Site" + bnbll.GetDir(nodeinfo.ParentID, "") + "/" + nodeinfo.NodeDir);
                            AppPath = Server.MapPath("/Site/" + bnbll.GetDir(node.ParentID, "")+node.NodeDir);
                        }
                        else
                        {
                            oldpath = Server.MapPath("/Site" + bnbll.GetDir(nodeinfo.ParentID, "") + "/" + nodeinfo.NodeDir);
                            AppPath = Server.MapPath("/Site" + bnbll.GetDir(node.ParentID, "")+ "/" +node.NodeDir);
                        }

                        if (EvreTix.Common.FileSystemObject.IsExist(oldpath, EvreTix.Common.FsoMethod.Folder))
                        {
                            // The new parent's folder is created first if it is missing, because
                            // the move needs an existing destination parent. Nothing is moved when
                            // the old folder does not exist.
                            if (!EvreTix.Common.FileSystemObject.IsExist(Server.MapPath("/Site" + bnbll.GetDir(node.ParentID, "")), EvreTix.Common.FsoMethod.Folder))
                            {
                                EvreTix.Common.FileSystemObject.Create(Server.MapPath("/Site" + bnbll.GetDir(node.ParentID, "")), EvreTix.Common.FsoMethod.Folder);
                            }
                            EvreTix.Common.FileSystemObject.Move(oldpath, AppPath, EvreTix.Common.FsoMethod.Folder);
                        }

                    }

                    bnbll.UpdateNode(node);
                    // The cached node list is rebuilt after the update, so later reads see the new
                    // name and parent.
                    bnbll.GetCreateAllListXML();
                    Response.Write("<script>alert('频道修改成功！');location.href='SiteManageList.aspx?nid=" + EvreTix.Common.function.GetSiteID + "'</script>");
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the name is free among both admins and front-end users. Either match
    /// makes it false.
    /// </summary>
    protected bool Manager_Validator()
    {
        string UserName = txtName.Text;
        bool b = false;
        B_User buser = new B_User();
        if (B_Admin.IsExist(UserName))
        {
            b = false;
        }
        else if (buser.IsExist(UserName))//判断是否存在前台用户
        {
            b = false;
        }
        else
        {
            b = true;
        }
        return b;
    }
    //修改站点管理员和站点之间的关系
    private void Admin()
    {
        if (rblType.SelectedValue == "0")
        {
            EvreTix.Model.M_AdminInfo minfo = babll.GetAdminLogin();
            if (!string.IsNullOrEmpty(minfo.ManageNode))
            {
                // A non-empty list gets ",id" appended, and an empty one becomes just the id, so
                // the list never starts with a comma. Adding id 9 to "3,5" gives "3,5,9".
                minfo.ManageNode = minfo.ManageNode + "," + ViewState["NodeID"];
            }
            else
            {
                minfo.ManageNode = ViewState["NodeID"] + "";
            }
            B_Admin.Update(minfo);
        }
        if (rblType.SelectedValue == "1")
        {
            EvreTix.Model.M_AdminInfo minfo = new EvreTix.Model.M_AdminInfo();
            minfo.AdminName = txtName.Text;
            string message = "";
            if (string.IsNullOrEmpty(txtPwd.Text.Trim()))
            {
                message = "密码不能为空";
            }
            else
            {
                string Password = txtPwd.Text.Trim();
                if (Password.Length < 6)
                {
                    message = "密码长度不能少于6位";
                }
            }
            if (!string.IsNullOrEmpty(message))
            {
                EvreTix.Common.function.WriteErrMsg(message);
            }
            // The stored password is the MD5 of the untrimmed text, even though the length check
            // above uses the trimmed text.
            minfo.AdminPassword = EvreTix.Common.StringHelper.MD5(txtPwd.Text);
            minfo.UserName = txtName.Text;
            minfo.AdminType = 2;
            if (!string.IsNullOrEmpty(minfo.ManageNode))
            {
                minfo.ManageNode = "," + ViewState["NodeID"];
            }
            else
            {
                minfo.ManageNode = ViewState["NodeID"] + "";
            }
            minfo.RoleList = "2";
            minfo.NodeRole = 0;
            minfo.DefaultStart = 99;
            minfo.EnableMultiLogin = false;
            minfo.EnableModifyPassword = true;
            minfo.IsLock = false;
            minfo.LastLoginIP = "";
            minfo.LastLoginTime = System.DateTime.Now;
            minfo.LastLogoutTime = System.DateTime.Now;
            minfo.LastModifyPasswordTime = System.DateTime.Now;
            minfo.LoginTimes = 0;
            minfo.RandNumber = "";
            minfo.Theme = "";
            minfo.AdminTrueName = txtName.Text;
            // AddUserID records the signed-in admin who created this channel admin.
            minfo.AddUserID = babll.GetAdminLogin().AdminId;
            B_Admin.Add(minfo);
        }
        if (rblType.SelectedValue == "2")
        {
            EvreTix.Model.M_AdminInfo minfo = B_Admin.GetAdminByAdminId(DataConverter.CLng(ddlAdminList.SelectedValue));
            if (!string.IsNullOrEmpty(minfo.ManageNode))
            {
                minfo.ManageNode = minfo.ManageNode + "," + ViewState["NodeID"];
            }
            else
            {
                minfo.ManageNode = ViewState["NodeID"] + "";
            }
            B_Admin.Update(minfo);
        }
    }
    /// <summary>
    /// Searches depth-first and sets the text of the first direct child named NodeName, then stops
    /// looking at that level. It descends only into children that have more than one child node, so
    /// a match nested under an element with a single child is never reached. Every child is cast to
    /// XmlElement, so a comment or text node among the children makes the cast throw.
    /// </summary>
    private void UpXml(System.Xml.XmlElement xe, string NodeName, string NodeValue)
    {

        foreach (XmlNode xn in xe.ChildNodes)
        {

            XmlElement xe1 = (XmlElement)xn;
            if (xe1.Name == NodeName)
            {

                xe1.InnerText = NodeValue;
                break;
            }
            else
            {
                if (xe1.ChildNodes.Count > 1)
                    UpXml(xe1, NodeName, NodeValue);
            }
        }
    }
    /// <summary>
    /// 获取汉字的首字母（小写）
    /// </summary>
    /// <param name="chineseStr"></param>
    /// <returns></returns>
    public string GetChineseFirstChar(string chineseStr)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Each character is converted on its own, and the results are joined in order. A character
        // that GetpyChar cannot map is kept as it was.
        int len = chineseStr.Length;
        for (int i = 0; i < len; i++)
        {
            string key = chineseStr[i].ToString();
            sb.Append(GetpyChar(key));
        }
        return sb.ToString();
    }
    /// <summary>
    /// 返回单个字符的首字母
    /// </summary>
    /// <param name="cn"></param>
    /// <returns></returns>
    public string GetpyChar(string cn)
    {
        // Single-byte results, such as ASCII letters and digits, are returned unchanged. Only
        // multi-byte results are looked up.
        byte[] array = System.Text.Encoding.Default.GetBytes(cn);
        if (array.Length > 1)
        {
            int i = array[0];
            int j = array[1];
            // The first two bytes form one value, high byte first. If it lies in [t1[i], t1[i+1])
            // the result is the letter with code 65+i, so index 0 gives "A" and the result is
            // uppercase. For the last index the upper bound is 55290. Equal neighbouring entries
            // make empty ranges, so indices 8, 20 and 21 never match.
            int k = (i << 8) + j;
            int[] t1 = new int[]{45217,45253,45761,46318,46826,47010,47297,47614,48119
                ,48119,49062,49324,49896,50371,50614,50622,50906,51387,51446,52218,52698,52698
                ,52698,52980,53689,54481};
            for (i = 0; i < 26; i++)
            {
                int max = 55290;
                if (i != 25) max = t1[i + 1];
                if (t1[i] <= k && k < max)
                {
                    return System.Text.Encoding.Default.GetString(new byte[]{(byte) (65 + i)});
                }
            }
            // A value below the first entry, or at or above 55290, matches no range, and the
            // character comes back unchanged.
            return cn;
        }
        else
            return cn;
    }
    /// <summary>
    /// 获取未在数据库中存在的表名序号最大的表名
    /// </summary>
    /// <param name="tablename"></param>
    /// <returns></returns>
    private string GetTable(string tablename)
    {
        EvreTix.BLL.B_Data bll = new EvreTix.BLL.B_Data();
        string tn = "";
        // Tries names until CheckTable reports one as free. For example, if "a_b_c" exists,
        // "a_b_c_1" is tried, then "a_b_c_2", and so on. The name needs at least three "_" parts,
        // otherwise T[1] or T[2] is out of range, and any parts after the fourth are dropped.
        if (bll.CheckTable(tablename))
        {
            string[] T = tablename.Split('_');
            if (T.Length > 3)
            {
                int nt = EvreTix.Common.DataConverter.CLng(T[3]);
                nt++;
                tn = T[0] + "_" + T[1] + "_" + T[2] + "_" + nt;
                tn = GetTable(tn); //递归继续查找
            }
            else
            {
                tn = GetTable(T[0] + "_" + T[1] + "_" + T[2] + "_1");
            }
        }
        else
        {
            tn = tablename;
        }
        return tn;
    }
    /// <summary>
    /// rblType decides which admin inputs are shown: "0" shows neither row, "1" shows the new-admin
    /// row, and "2" shows the existing-admin picker. Admin() uses the same three values.
    /// </summary>
    protected void rblType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rblType.SelectedValue == "0")
        {
            this.addAdmin.Visible = false;
            this.ChooseAdmin.Visible = false;
        }
        if (rblType.SelectedValue == "1")
        {
            this.addAdmin.Visible = true;
            this.ChooseAdmin.Visible = false;
        }
        if (rblType.SelectedValue == "2")
        {
            this.addAdmin.Visible = false;
            this.ChooseAdmin.Visible = true;
        }
    }
    protected string GetSize(string size)
    {
        // The string is converted to a number with DataConverter.CLng before it is formatted for
        // display.
        return EvreTix.Common.FileSystemObject.ConvertSizeToShow(EvreTix.Common.DataConverter.CLng(size));
    }

    /// <summary>
    /// Lists the template folder without its SiteTemplate entry, in the order btnNext2_Click later
    /// indexes with Tid. Page.DataBind also evaluates every data-binding expression on the page,
    /// not just the repeater.
    /// </summary>
    void Bind(string AbsPath)
    {
        DataTable tmplDir = EvreTix.Common.FileSystemObject.GetDirectoryInfos(AbsPath, EvreTix.Common.FsoMethod.SpecifiedFileFolderSorting);
        DataTable dth = tmplDir.Clone();
        DataRow[] dr1 = tmplDir.Select(" Name<>'SiteTemplate' ");
        for (int i = 0; i < dr1.Length; i++)
        {
            dth.ImportRow(dr1[i]);
        }
        repFile.DataSource = dth;
        repFile.DataBind();
        this.Page.DataBind();
    }

   

    protected void RadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The first option reloads and shows the template list. Any other choice only hides it.
        if (RadioButtonList1.SelectedIndex == 0)
        {
            string path = "/Template";
            string AbsPath = Server.MapPath(path) + "/";
            Bind(AbsPath);
            tableFile.Visible = true;

        }
        else
        {
            tableFile.Visible = false;
        }
    }
    protected void btnNext1_Click(object sender, EventArgs e)
    {
        if (RadioButtonList1.SelectedValue == "1")
        {
            // The selected template comes from the raw form field "selectRad" rather than from a
            // server control. The value is kept as text in ViewState until btnNext2_Click converts
            // it to a row index.
            string templateID = Request.Form["selectRad"] + "";
            if (!string.IsNullOrEmpty(templateID))
            {
                ViewState["Tid"] = templateID;
                
                MultiView1.ActiveViewIndex = 1;
            }
            else
            {
                function.JsAlert("请选择频道模板！");
                return;
            }
        }
        else
        {
            MultiView1.ActiveViewIndex = 1;
        }

    }
    protected void txtFileName_TextChanged(object sender, EventArgs e)
    {
        // Checks the same folder path that btnNext2_Click checks for a new node. It only shows a
        // warning in Label1, and the final check still blocks the save.
        if (EvreTix.Common.FileSystemObject.IsExist(Server.MapPath("/Site" + bnbll.GetDir(DataConverter.CLng(ddlSite.SelectedValue), "") + "/" + txtFileName.Text), EvreTix.Common.FsoMethod.Folder))
        {
            Label1.Text = "文件夹已存在！请重新输入存放文件夹名！";
        }
        else
        {
            Label1.Text = "";
        }
    }
}
