<%@ Page Language="C#" AutoEventWireup="true" Inherits="ManageSite_Config_AddSite" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>频道</title></head>
<body>
<form id="form1" runat="server">
<asp:MultiView ID="MultiView1" runat="server">
    <asp:View ID="View1" runat="server">
        <asp:RadioButtonList ID="RadioButtonList1" runat="server" AutoPostBack="true" RepeatDirection="Horizontal"
            OnSelectedIndexChanged="RadioButtonList1_SelectedIndexChanged">
            <asp:ListItem Value="1" Selected="True">使用频道模板</asp:ListItem>
            <asp:ListItem Value="0">不使用模板</asp:ListItem>
        </asp:RadioButtonList>
        <table id="tableFile" runat="server"><tr><td><table border="1">
            <tr><th></th><th>模板</th><th>大小</th></tr>
            <asp:Repeater ID="repFile" runat="server">
                <ItemTemplate>
                    <tr><td><input type="radio" name="selectRad" value="<%# Container.ItemIndex %>" /></td>
                        <td><%# Eval("name") %></td><td><%# GetSize(Eval("size").ToString()) %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table></td></tr></table>
        <asp:Button ID="btnNext1" runat="server" Text="下一步" OnClick="btnNext1_Click" />
    </asp:View>
    <asp:View ID="View2" runat="server">
        <table>
            <tr><td>上一级频道：</td><td><asp:DropDownList ID="ddlSite" runat="server" DataTextField="NodeName" DataValueField="NodeID" /></td></tr>
            <tr><td>频道名称：</td><td><asp:TextBox ID="txtSite" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSite" ErrorMessage="频道名称不能为空" Text="*" /></td></tr>
            <tr><td>存放文件夹：</td><td><asp:TextBox ID="txtFileName" runat="server" AutoPostBack="true" OnTextChanged="txtFileName_TextChanged" />
                <asp:Label ID="Label1" runat="server" ForeColor="Red" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtFileName" ErrorMessage="存放文件夹不能为空" Text="*" /></td></tr>
            <tr><td>频道管理员：</td><td>
                <asp:RadioButtonList ID="rblType" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblType_SelectedIndexChanged">
                    <asp:ListItem Value="0" Selected="True">由我管理</asp:ListItem>
                    <asp:ListItem Value="1">新建频道管理员</asp:ListItem>
                    <asp:ListItem Value="2">选择已有频道管理员</asp:ListItem>
                </asp:RadioButtonList></td></tr>
            <tr id="addAdmin" runat="server"><td>新管理员：</td><td>
                名称 <asp:TextBox ID="txtName" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtName" ValidationExpression="^\w{2,20}$" ErrorMessage="管理员名为2到20个字母、数字或下划线" Text="*" />
                密码 <asp:TextBox ID="txtPwd" runat="server" TextMode="Password" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPwd" ValidationExpression="^\S{6,}$" ErrorMessage="密码长度不能少于6位" Text="*" />
                确认 <asp:TextBox ID="txtPwd2" runat="server" TextMode="Password" />
                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtPwd2" ControlToCompare="txtPwd" ErrorMessage="两次输入的密码不一致" Text="*" /></td></tr>
            <tr id="ChooseAdmin" runat="server"><td>选择管理员：</td><td><asp:DropDownList ID="ddlAdminList" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnNext2" runat="server" Text="添 加" OnClick="btnNext2_Click" />
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    </asp:View>
</asp:MultiView>
</form>
</body>
</html>
