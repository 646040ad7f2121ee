<%@ Page Language="C#" AutoEventWireup="true" Inherits="ManageSite_Config_SiteTemplate" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>频道模板</title></head>
<body>
    <form id="form1" runat="server">
        <asp:RadioButtonList ID="RadioButtonList1" runat="server" AutoPostBack="true" RepeatDirection="Horizontal"
            OnSelectedIndexChanged="RadioButtonList1_SelectedIndexChanged">
            <asp:ListItem Value="1" Selected="True">显示模板</asp:ListItem>
            <asp:ListItem Value="0">隐藏模板</asp:ListItem>
        </asp:RadioButtonList>
        <table id="tableFile" runat="server"><tr><td><table border="1">
            <tr><th>名称</th><th>类型</th><th>大小</th></tr>
            <asp:Repeater ID="repFile" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("type").ToString() == "1" ? "文件夹" : "文件" %></td>
                        <td><%# GetSize(Eval("size").ToString()) %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table></td></tr></table>
    </form>
</body>
</html>
