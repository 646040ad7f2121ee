<%@ Page Language="C#" %>
<script runat="server">
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (new EvreTix.BLL.B_Admin().AdminLogin(txtAdminName.Text.Trim(), txtPassword.Text))
        {
            Response.Redirect(string.IsNullOrEmpty(Request.QueryString["ReturnUrl"]) ? "Config/SiteManageList.aspx" : Request.QueryString["ReturnUrl"]);
        }
        lblMsg.Text = "用户名或密码错误，或帐号已被锁定！";
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>管理员登录</title></head>
<body>
    <form id="form1" runat="server">
        <p>管理员：<asp:TextBox ID="txtAdminName" runat="server" /></p>
        <p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnLogin" runat="server" Text="登 录" OnClick="btnLogin_Click" /></p>
        <asp:Label ID="lblMsg" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
