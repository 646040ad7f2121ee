<%@ Page Language="C#" AutoEventWireup="true" Inherits="ManageSite_Config_SiteManageList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>频道管理</title></head>
<body>
<form id="form1" runat="server">
    <a href="AddSite.aspx">添加频道</a>
    <asp:GridView ID="gvSiteList" runat="server" AutoGenerateColumns="false" DataKeyNames="NodeID" AllowPaging="true"
        PageSize="10" OnPageIndexChanging="gvSiteList_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="NodeID" HeaderText="ID" />
            <asp:TemplateField HeaderText="频道名称"><ItemTemplate><%# GetName(Eval("NodeName").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="AddTime" HeaderText="添加时间" />
            <asp:TemplateField HeaderText="操作"><ItemTemplate>
                <a href="AddSite.aspx?ID=<%# Eval("NodeID") %>">修改</a>
                <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click" Visible="<%# canDelete %>"
                    OnClientClick="return confirm('确定要删除此频道吗？');">删除</asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
