<%@ Page Language="C#" AutoEventWireup="true" Inherits="ManageSite_Config_Watermark" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>图片水印配置</title></head>
<body>
<form id="myForm" runat="server">
    <asp:Label ID="Label3" runat="server" Text="图片水印配置" Font-Bold="true" />
    <p>启用水印：<asp:RadioButtonList ID="Isuse" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" RepeatLayout="Flow"
        OnSelectedIndexChanged="Isuse_SelectedIndexChanged">
        <asp:ListItem Value="true">启用</asp:ListItem><asp:ListItem Value="false">不启用</asp:ListItem>
    </asp:RadioButtonList></p>
    <div id="tbody" runat="server">
    <table>
        <tr><td>图片尺寸：</td><td>宽 <asp:TextBox ID="iwidth" runat="server" /> 高 <asp:TextBox ID="iheight" runat="server" /></td></tr>
        <tr><td>添加条件：</td><td><asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1">宽和高都大于以上尺寸</asp:ListItem><asp:ListItem Value="2">宽或高大于以上尺寸</asp:ListItem>
        </asp:RadioButtonList></td></tr>
        <tr><td>水印类型：</td><td><asp:RadioButtonList ID="waterType" runat="server" AutoPostBack="true" RepeatDirection="Horizontal"
            OnSelectedIndexChanged="waterType_SelectedIndexChanged">
            <asp:ListItem Value="1">图片水印</asp:ListItem><asp:ListItem Value="2">文字水印</asp:ListItem>
        </asp:RadioButtonList></td></tr>
        <tbody id="tu" runat="server">
            <tr><td>水印图片：</td><td><asp:TextBox ID="iLogo" runat="server" /></td></tr>
            <tr><td>透明度：</td><td><asp:TextBox ID="iAlp" runat="server" /></td></tr>
        </tbody>
        <tbody id="zi" runat="server">
            <tr><td>水印文字：</td><td><asp:TextBox ID="waterWord" runat="server" /></td></tr>
            <tr><td>字体：</td><td><asp:DropDownList ID="WordType" runat="server">
                <asp:ListItem>宋体</asp:ListItem><asp:ListItem>黑体</asp:ListItem><asp:ListItem>Arial</asp:ListItem>
            </asp:DropDownList>
                <asp:DropDownList ID="WordStyle" runat="server">
                <asp:ListItem Value="Regular">常规</asp:ListItem><asp:ListItem Value="Bold">粗体</asp:ListItem><asp:ListItem Value="Italic">斜体</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>字号：</td><td><asp:TextBox ID="WordSize" runat="server" /></td></tr>
            <tr><td>颜色：</td><td><asp:TextBox ID="txt_dfg" runat="server" /></td></tr>
        </tbody>
        <tr><td>水印位置：</td><td><asp:DropDownList ID="localP" runat="server" AutoPostBack="true" OnSelectedIndexChanged="localP_SelectedIndexChanged">
            <asp:ListItem Value="1">左上</asp:ListItem><asp:ListItem Value="2">中上</asp:ListItem><asp:ListItem Value="3">右上</asp:ListItem>
            <asp:ListItem Value="4">左中</asp:ListItem><asp:ListItem Value="5">正中</asp:ListItem><asp:ListItem Value="6">右中</asp:ListItem>
            <asp:ListItem Value="7">左下</asp:ListItem><asp:ListItem Value="8">中下</asp:ListItem><asp:ListItem Value="9">右下</asp:ListItem>
            <asp:ListItem Value="10">自定义</asp:ListItem>
        </asp:DropDownList></td></tr>
        <tr id="oox" runat="server" visible="false"><td>坐标：</td><td>X <asp:TextBox ID="PX" runat="server" /> Y <asp:TextBox ID="PY" runat="server" /></td></tr>
    </table>
    </div>
    <asp:Button ID="Submit" runat="server" Text="保存设置" OnClick="Submit_Click" />
</form>
</body>
</html>
