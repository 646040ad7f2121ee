<%@ Page Language="C#" AutoEventWireup="true" Inherits="EvreTix.WebSite.Manage.Config.UserConfig" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员设置</title>
<script>
    // The field layout is saved from the two hidden fields: keep them in step with the lists (',' between keys).
    function keep(lb, hf) {
        var l = document.getElementById(lb), a = [];
        for (var i = 0; i < l.options.length; i++) a.push(l.options[i].value);
        document.getElementById(hf).value = a.join(',');
    }
    function moveField(from, to) {
        var f = document.getElementById(from), t = document.getElementById(to);
        for (var i = 0; i < f.options.length; ) {
            if (f.options[i].selected) { var o = f.options[i]; f.remove(i); o.selected = false; t.add(o); } else i++;
        }
        keep('LitRegFields_MustFill', 'HdnRegFields_MustFill');
        keep('LitRegFields_SelectFill', 'HdnRegFields_SelectFill');
    }
</script>
</head>
<body>
<form id="form1" runat="server">
    <table>
        <tr><td>允许新用户注册：</td><td><asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>注册需邮件验证：</td><td><asp:RadioButtonList ID="RadioButtonList2" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>注册需管理员审核：</td><td><asp:RadioButtonList ID="RadioButtonList3" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>一个邮箱可注册多个帐号：</td><td><asp:RadioButtonList ID="RadioButtonList4" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>注册启用验证码：</td><td><asp:RadioButtonList ID="RadioButtonList5" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>用户名最少字符数：</td><td><asp:TextBox ID="TextBox6" runat="server" /></td></tr>
        <tr><td>用户名最多字符数：</td><td><asp:TextBox ID="TextBox7" runat="server" /></td></tr>
        <tr><td>禁止注册的用户名（用|隔开）：</td><td><asp:TextBox ID="TextBox8" runat="server" /></td></tr>
        <tr><td>登录启用验证码：</td><td><asp:RadioButtonList ID="RadioButtonList6" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>允许同一帐号多处登录：</td><td><asp:RadioButtonList ID="RadioButtonList7" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>找回密码方式：</td><td><asp:RadioButtonList ID="RadioButtonList8" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">邮件找回</asp:ListItem><asp:ListItem Value="2">密码提示问题</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>注册项目：</td><td><table><tr>
            <td>可选项目<br /><asp:ListBox ID="LitRegFields" runat="server" SelectionMode="Multiple" Rows="10" /></td>
            <td><input type="button" value="设为必填 →" onclick="moveField('LitRegFields', 'LitRegFields_MustFill')" /><br />
                <input type="button" value="← 移出必填" onclick="moveField('LitRegFields_MustFill', 'LitRegFields')" /><br />
                <input type="button" value="设为选填 →" onclick="moveField('LitRegFields', 'LitRegFields_SelectFill')" /><br />
                <input type="button" value="← 移出选填" onclick="moveField('LitRegFields_SelectFill', 'LitRegFields')" /></td>
            <td>必填项目<br /><asp:ListBox ID="LitRegFields_MustFill" runat="server" SelectionMode="Multiple" Rows="4" />
                <asp:HiddenField ID="HdnRegFields_MustFill" runat="server" /><br />
                选填项目<br /><asp:ListBox ID="LitRegFields_SelectFill" runat="server" SelectionMode="Multiple" Rows="4" />
                <asp:HiddenField ID="HdnRegFields_SelectFill" runat="server" /></td></tr></table></td></tr>
        <tr><td>注册验证邮件内容：</td><td><asp:TextBox ID="TextBox12" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
        <tr><td>发表评论奖励积分：</td><td><asp:TextBox ID="tb_CommentRule" runat="server" /></td></tr>
        <tr><td>发布信息奖励积分：</td><td><asp:TextBox ID="tb_InformationRule" runat="server" /></td></tr>
        <tr><td>推荐奖励积分：</td><td><asp:TextBox ID="tb_RecommandRule" runat="server" /></td></tr>
        <tr><td>注册赠送经验：</td><td><asp:TextBox ID="TxtPresentExp" runat="server" /></td></tr>
        <tr><td>注册赠送资金：</td><td><asp:TextBox ID="TxtPresentMoney" runat="server" /></td></tr>
        <tr><td>注册赠送点券：</td><td><asp:TextBox ID="TxtPresentPoint" runat="server" /></td></tr>
        <tr><td>注册赠送有效期：</td><td><asp:TextBox ID="TxtPresentValidNum" runat="server" />
            <asp:DropDownList ID="DropPresentValidUnit" runat="server"><asp:ListItem Value="1">天</asp:ListItem><asp:ListItem Value="2">月</asp:ListItem><asp:ListItem Value="3">年</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>每次登录赠送经验：</td><td><asp:TextBox ID="TxtPresentExpPerLogin" runat="server" /></td></tr>
        <tr><td>每1元资金兑换点券：</td><td><asp:TextBox ID="TxtMoneyExchangePoint" runat="server" /></td></tr>
        <tr><td>每1元资金兑换有效天数：</td><td><asp:TextBox ID="TxtMoneyExchangeValidDay" runat="server" /></td></tr>
        <tr><td>每1点经验兑换点券：</td><td><asp:TextBox ID="TxtUserExpExchangePoint" runat="server" /></td></tr>
        <tr><td>每1点经验兑换有效天数：</td><td><asp:TextBox ID="TxtUserExpExchangeValidDay" runat="server" /></td></tr>
        <tr><td>兑换1点券所需资金：</td><td><asp:TextBox ID="TxtCMoneyExchangePoint" runat="server" /></td></tr>
        <tr><td>兑换1天有效期所需资金：</td><td><asp:TextBox ID="TxtCMoneyExchangeValidDay" runat="server" /></td></tr>
        <tr><td>兑换1点券所需经验：</td><td><asp:TextBox ID="TxtCUserExpExchangePoint" runat="server" /></td></tr>
        <tr><td>兑换1天有效期所需经验：</td><td><asp:TextBox ID="TxtCUserExpExchangeValidDay" runat="server" /></td></tr>
        <tr><td>兑换1元虚拟币所需资金：</td><td><asp:TextBox ID="txtCMoneyExchangeDummyPurse" runat="server" /></td></tr>
        <tr><td>每1元资金兑换虚拟币：</td><td><asp:TextBox ID="txtMoneyExchangeDummyPurse" runat="server" /></td></tr>
        <tr><td>点券名称：</td><td><asp:TextBox ID="TxtPointName" runat="server" /></td></tr>
        <tr><td>点券单位：</td><td><asp:TextBox ID="TxtPointUnit" runat="server" /></td></tr>
        <tr><td>每1点券兑换经验：</td><td><asp:TextBox ID="TxtCUserExpExchangePoints" runat="server" /></td></tr>
        <tr><td>每1点券兑换资金：</td><td><asp:TextBox ID="TxtCUserExpExchangeMoney" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="保存设置" OnClick="Button1_Click" />
</form>
</body>
</html>
