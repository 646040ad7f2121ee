/*
 * Drives the site's management pages end to end against the one running Site that xUnit shares
 * across the class. Each test checks both what a page answers (its alert text, form values, listed
 * rows) and what it leaves behind, read back through Site.Sql, Site.NodeId and the files under
 * Site.Root. Every Post submits the form of whatever page the Browser last fetched, so each Post
 * depends on the Get or Post before it having loaded the right page.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace EvreTix.Tests;

/// <summary>The jobs of the site pages, in one running site; each test signs in afresh and uses names of its own.</summary>
public class PagesTests : IClassFixture<Site>
{
    /// <summary>
    /// Path prefix shared by every management page these tests visit.
    /// </summary>
    const string Config = "/ManageSite/Config/";
    readonly Site site;

    public PagesTests(Site site) => this.site = site;

    /// <summary>
    /// Each call signs in with a new Browser and cookie jar;
    /// UserConfigRefusesSiteAdminsAndSupersededSessions relies on a second call displacing the
    /// first session.
    /// </summary>
    Browser Admin() => new Browser(site).SignIn("admin", "admin888");

    /// <summary>Adds a site through both steps of AddSite.aspx and returns the alert it answers with.</summary>
    static string AddSite(Browser b, string parent, string name, string folder, string adminMode = "0", params string[] more)
    {
        b.Get(Config + "AddSite.aspx");
        // Step one: picks template 0 and moves to step two of the page.
        b.Post("RadioButtonList1", "0", "btnNext1", "x");
        // Posts a change of rblType as a postback through __EVENTTARGET, so the page renders the
        // admin fields for that mode before the final post fills them.
        if (adminMode != "0") b.Post("rblType", adminMode, "__EVENTTARGET", "rblType");
        // The extra pairs in more are appended so callers can fill txtName, txtPwd and txtPwd2;
        // Post gives later pairs the last word.
        b.Post(new[] { "ddlSite", parent, "txtSite", name, "txtFileName", folder, "rblType", adminMode, "btnNext2", "x" }.Concat(more).ToArray());
        // Empty when the page answered without an alert.
        return b.Alert;
    }

    [Fact]
    public void SignInLeadsToThePageFirstAskedFor()
    {
        var b = new Browser(site);
        // Unsigned, the request should land on the login page, and the final sign-in should return
        // to SiteTemplate.aspx.
        b.Get(Config + "SiteTemplate.aspx");
        Assert.EndsWith("/ManageSite/Login.aspx", b.Url.AbsolutePath);
        b.Post("txtAdminName", "admin", "txtPassword", "wrong", "btnLogin", "x");
        Assert.Contains("用户名或密码错误", b.Html);
        b.Post("txtAdminName", "admin", "txtPassword", "admin888", "btnLogin", "x");
        Assert.EndsWith("/SiteTemplate.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public void SiteTemplateListsTheTemplateFolderAndHidesIt()
    {
        var b = Admin();
        b.Get(Config + "SiteTemplate.aspx");
        // Expects a row for the Default folder with its size shown in bytes.
        Assert.Matches("<td>Default</td>\\s*<td>文件夹</td>\\s*<td>\\d+ B</td>", b.Html);
        // Posts the list's change as if its second item were clicked, which should drop the folder
        // rows.
        b.Post("RadioButtonList1", "0", "__EVENTTARGET", "RadioButtonList1$1");
        Assert.DoesNotContain("<td>Default</td>", b.Html);

        // Carries the admin's page HTML and URL but none of its cookies, so the same form is
        // posted with no session and must be sent to the login page.
        var stranger = new Browser(site) { Html = b.Html, Url = b.Url };
        stranger.Post("RadioButtonList1", "1", "__EVENTTARGET", "RadioButtonList1$0");
        Assert.EndsWith("/ManageSite/Login.aspx", stranger.Url.AbsolutePath);
        Assert.DoesNotContain("<td>Default</td>", stranger.Html);
    }

    [Fact]
    public void AddSiteWithATemplateBuildsItsFolderAndListsIt()
    {
        var b = Admin();
        b.Get(Config + "AddSite.aspx");
        // No template chosen, so step one refuses with an alert.
        b.Post("btnNext1", "x");
        Assert.Equal("请选择频道模板！", b.Alert);
        b.Post("selectRad", "0", "btnNext1", "x");
        b.Post("ddlSite", "0", "txtSite", "News", "txtFileName", "news", "rblType", "0", "btnNext2", "x");
        Assert.Equal("频道添加成功！", b.Alert);
        string dir = Path.Combine(site.Root, "Site", "news");
        // The NodeID stored in the database must match the one written into the new folder's
        // web.config.
        Assert.Equal(site.Sql("select NodeID from Node where NodeName='News'"), site.NodeId("news"));
        foreach (string file in new[] { "Template/index.html", "Template/images/readme.txt", "Default.aspx", "NodePage.aspx", "Comments/CommentFor.aspx" })
            Assert.True(File.Exists(Path.Combine(dir, file)), file);
        Assert.Contains(">News</a>", b.Get(Config + "SiteManageList.aspx"));
        // Backslashes are turned into slashes so the shown folder path matches whichever separator
        // the page uses.
        Assert.Contains("/Site/news", b.Get(Config + "Ationupload.aspx?nid=" + site.NodeId("news")).Replace('\\', '/'));
    }

    [Fact]
    public void AddSiteChecksItsAdminModesNamesAndFolders()
    {
        var b = Admin();
        // Admin mode 1 with a short password, then with empty fields, then mode 2 with no admin
        // picked; none of these may create the folder.
        Assert.Equal("密码长度不能少于6位", AddSite(b, "0", "Music", "music", "1", "txtName", "ed", "txtPwd", "123", "txtPwd2", "123"));
        Assert.Equal("管理员名和密码不能为空！请输入！", AddSite(b, "0", "Music", "music", "1", "txtName", "", "txtPwd", "", "txtPwd2", ""));
        Assert.Equal("请选择管理员", AddSite(b, "0", "Music", "music", "2"));
        Assert.False(Directory.Exists(Path.Combine(site.Root, "Site", "music")));
        Assert.Equal("频道添加成功！", AddSite(b, "0", "Music", "music", "1", "txtName", "ed", "txtPwd", "secret1", "txtPwd2", "secret1"));
        // A second site may not reuse an admin name already taken by Music.
        Assert.Equal("管理员名或前台用户名重复！", AddSite(b, "0", "Film", "film", "1", "txtName", "ed", "txtPwd", "secret1", "txtPwd2", "secret1"));
        // Site names and folder names are each checked for duplicates on their own.
        Assert.Equal("频道名称已经存在！请重新输入频道名！", AddSite(b, "0", "Music", "music2"));
        Assert.Equal("文件夹已存在！请重新输入存放文件夹名！", AddSite(b, "0", "Songs", "music"));

        var ed = new Browser(site).SignIn("ed", "secret1");
        // The new admin's ManageNode is Music's NodeID, and its site list shows exactly one
        // navigation link.
        Assert.Equal(site.NodeId("music"), site.Sql("select ManageNode from Admin where AdminName='ed'"));
        Assert.Matches(">Music</a>", ed.Get(Config + "SiteManageList.aspx"));
        Assert.Single(Regex.Matches(ed.Html, "SiteNavigation.aspx"));

        Assert.Equal("频道添加成功！", AddSite(b, site.NodeId("music"), "Jazz", "jazz"));
        // Folder names are checked within the chosen parent, so jazz under music clashes while
        // Site/music/jazz exists.
        Assert.Equal("文件夹已存在！请重新输入存放文件夹名！", AddSite(b, site.NodeId("music"), "Blues", "jazz"));
        Assert.Equal(site.Sql("select NodeID from Node where NodeName='Jazz'"), site.NodeId("music/jazz"));

        b.Get(Config + "AddSite.aspx?page=1");
        // A postback from txtFileName alone shows the clash in Label1, first for a top-level
        // folder, then for a child of music.
        b.Post("txtFileName", "music", "__EVENTTARGET", "txtFileName");
        Assert.Matches("<span id=\"Label1\"[^>]*>文件夹已存在", b.Html);
        b.Post("ddlSite", site.NodeId("music"), "txtFileName", "jazz", "__EVENTTARGET", "txtFileName");
        Assert.Matches("<span id=\"Label1\"[^>]*>文件夹已存在", b.Html);
    }

    [Fact]
    public void EditSiteRenamesItAndMovesItsFolderToTheNewParent()
    {
        var b = Admin();
        AddSite(b, "0", "Sport", "sport");
        AddSite(b, "0", "Games", "games");
        Assert.Equal("频道添加成功！", AddSite(b, site.NodeId("sport"), "Football", "football"));
        Assert.True(Directory.Exists(Path.Combine(site.Root, "Site/sport/football")));

        // Opening with ID edits the existing node with its fields filled.
        b.Get(Config + "AddSite.aspx?ID=" + site.NodeId("sport/football"));
        Assert.Equal("Football", b.Value("txtSite"));
        // New parent and new name; the folder keeps its name football but moves under games.
        b.Post("ddlSite", site.NodeId("games"), "txtSite", "Soccer", "rblType", "0", "btnNext2", "x");
        Assert.Equal("频道修改成功！", b.Alert);
        Assert.True(File.Exists(Path.Combine(site.Root, "Site/games/football/Default.aspx")));
        Assert.False(Directory.Exists(Path.Combine(site.Root, "Site/sport/football")));
        Assert.Contains(">Soccer</a>", b.Get(Config + "SiteManageList.aspx"));
    }

    [Fact]
    public void DeleteSiteRemovesItsFolderNodeAndAdminNode()
    {
        var b = Admin();
        AddSite(b, "0", "Old", "old", "1", "txtName", "oldadmin", "txtPwd", "secret1", "txtPwd2", "secret1");
        string id = site.NodeId("old");
        b.Get(Config + "SiteManageList.aspx");
        // Picks the one table row whose cell shows this NodeID; Single fails if none or several
        // match.
        string row = b.Html.Split("<tr>").Single(r => r.Contains("<td>" + id + "</td>"));
        // Clicks that row's delete link by posting its generated control name as the event target.
        b.Post("__EVENTTARGET", Regex.Match(row, "gvSiteList\\$ctl\\d+\\$LinkButton1").Value);
        Assert.False(Directory.Exists(Path.Combine(site.Root, "Site", "old")));
        Assert.Equal("0", site.Sql("select count(*) from Node where NodeID=" + id));
        // sqlite3 prints an empty line for NULL or an empty string, so either counts as cleared
        // here.
        Assert.Equal("", site.Sql("select ManageNode from Admin where AdminName='oldadmin'"));
        Assert.DoesNotContain(">Old</a>", b.Get(Config + "SiteManageList.aspx"));
    }

    [Fact]
    public void SiteSettingsPagesSaveAndShowTheSiteConfig()
    {
        var b = Admin();
        AddSite(b, "0", "Shop", "shop");
        string nid = "?nid=" + site.NodeId("shop");

        b.Get(Config + "Ationcreate.aspx" + nid);
        Assert.Equal("0", b.Selected("IndexEx"));
        b.Post("IndexEx", "2", "txtCatalog", "/Out", "TextBox1", "/Template/Default/x.html", "Submit", "x");
        Assert.Equal("默认生成配置保存成功!", b.Alert);
        b.Get(Config + "Ationcreate.aspx" + nid);
        Assert.Equal(("2", "/Out", "/Template/Default/x.html"), (b.Selected("IndexEx"), b.Value("txtCatalog"), b.Value("TextBox1")));

        b.Get(Config + "Ationupload.aspx" + nid);
        Assert.Equal("gif|jpg|jpeg|png", b.Value("hfImage"));
        // The trailing pipe in hfImage is expected to be dropped on save, and webp to appear as an
        // option afterwards.
        b.Post("UploadDirectoryName", "Up", "hfImage", "gif|webp|", "hfMedia", "mp3", "UploadFileTypeMaxSize", "7", "Submit", "x");
        b.Get(Config + "Ationupload.aspx" + nid);
        Assert.Equal(("Up", "gif|webp", "mp3", "7"), (b.Value("UploadDirectoryName"), b.Value("hfImage"), b.Value("hfMedia"), b.Value("UploadFileTypeMaxSize")));
        Assert.Contains("<option value=\"webp\">", b.Html);

        b.Get(Config + "Watermark.aspx" + nid);
        Assert.Contains("iLogo", b.Html);
        // Switching waterType to 2 replaces the logo fields with the text fields; the position
        // field PX shows only once localP is set.
        b.Post("waterType", "2", "__EVENTTARGET", "waterType$1");
        Assert.Contains("waterWord", b.Html);
        Assert.DoesNotContain("iLogo", b.Html);
        Assert.DoesNotContain("name=\"PX\"", b.Html);
        b.Post("localP", "10", "__EVENTTARGET", "localP");
        Assert.Contains("name=\"PX\"", b.Html);
        b.Post("waterWord", "Hi", "WordType", "黑体", "PX", "5", "Submit", "x");
        Assert.Equal("图片水印配置保存成功!", b.Alert);
        b.Get(Config + "Watermark.aspx" + nid);
        // localP keeps the value chosen by the earlier postback, even though PX was posted as 5.
        Assert.Equal(("2", "Hi", "黑体", "10"), (b.Selected("waterType"), b.Value("waterWord"), b.Selected("WordType"), b.Selected("localP")));
        // Turning the watermark off hides the size fields, and the saved page reads back false.
        b.Post("Isuse", "false", "__EVENTTARGET", "Isuse$1");
        Assert.DoesNotContain("iwidth", b.Html);
        b.Post("Submit", "x");
        b.Get(Config + "Watermark.aspx" + nid);
        Assert.Equal("false", b.Selected("Isuse"));

        // Without nid there is no site config to show, and saving produces no alert.
        b.Get(Config + "Ationcreate.aspx");
        Assert.Equal("", b.Value("txtCatalog"));
        b.Post("txtCatalog", "/Nowhere", "Submit", "x");
        Assert.Equal("", b.Alert);
    }

    [Fact]
    public void UserConfigSavesTheMemberSettingsIntoSiteConfig()
    {
        var b = Admin();
        b.Get(Config + "UserConfig.aspx");
        Assert.Equal("TrueName,Mobile", b.Value("HdnRegFields_MustFill"));
        // The point name is posted with spaces and read back trimmed.
        b.Post("RadioButtonList2", "1", "TextBox7", "30", "TxtPointName", " 金币 ", "TxtPresentExp", "2.5",
               "HdnRegFields_MustFill", "TrueName", "HdnRegFields_SelectFill", "QQ,Mobile", "Button1", "x");
        Assert.Contains("网站信息配置保存成功", b.Html);
        // A lower-case path is expected to reach the same page.
        b.Get("/managesite/config/UserConfig.aspx");
        Assert.Equal(("1", "30", "金币", "2.5", "QQ,Mobile"),
            (b.Selected("RadioButtonList2"), b.Value("TextBox7"), b.Value("TxtPointName"), b.Value("TxtPresentExp"), b.Value("HdnRegFields_SelectFill")));
        // The select lists the optional fields in the order they were saved.
        Assert.Matches("<select[^>]*LitRegFields_SelectFill[^>]*>\\s*<option value=\"QQ\">QQ号码</option>\\s*<option value=\"Mobile\">", b.Html);
        // Saving rewrites Site.config while keeping keys this page does not edit, such as the
        // upload extensions.
        string file = File.ReadAllText(Path.Combine(site.Root, "Config/Site.config"));
        Assert.Contains("<UserNameMax>30</UserNameMax>", file);
        Assert.Contains("<UploadPicExts>gif|jpg|jpeg|png</UploadPicExts>", file);
        Assert.Contains("<SiteName>EvreTix</SiteName>", file);

        // A non-numeric TextBox6 is expected to block the save, so UserNameMax stays 30.
        b.Post("TextBox6", "abc", "TextBox7", "40", "Button1", "x");
        Assert.Contains("<UserNameMax>30</UserNameMax>", File.ReadAllText(Path.Combine(site.Root, "Config/Site.config")));
    }

    [Fact]
    public void UserConfigRefusesSiteAdminsAndSupersededSessions()
    {
        var b = Admin();
        AddSite(b, "0", "Blog", "blog", "1", "txtName", "blogger", "txtPwd", "secret1", "txtPwd2", "secret1");
        // An admin bound to one site is refused this page.
        Assert.Contains("没有权限进行此项操作", new Browser(site).SignIn("blogger", "secret1").Get(Config + "UserConfig.aspx"));

        var first = Admin();
        // Signing in again as the same account should make the first session's next request show
        // the logged-elsewhere message instead of the form.
        Admin();
        Assert.Contains("该帐号已在其他地方登录", first.Get(Config + "UserConfig.aspx"));
        Assert.DoesNotContain("TextBox6", first.Html);
    }
}
