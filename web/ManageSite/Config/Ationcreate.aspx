<%@ Page Language="C#" AutoEventWireup="true" Inherits="ManageSite_Config_Ationcreate" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>默认生成配置</title></head>
<body>
<form id="myForm" runat="server">
    <table>
        <tr><td>首页扩展名：</td><td><asp:RadioButtonList ID="IndexEx" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="0">.html</asp:ListItem><asp:ListItem Value="1">.htm</asp:ListItem>
            <asp:ListItem Value="2">.shtml</asp:ListItem><asp:ListItem Value="3">.aspx</asp:ListItem>
        </asp:RadioButtonList></td></tr>
        <tr><td>生成目录：</td><td><asp:TextBox ID="txtCatalog" runat="server" /></td></tr>
        <tr><td>首页模板：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Submit" runat="server" Text="保存设置" OnClick="Submit_Click" />
</form>
</body>
</html>
