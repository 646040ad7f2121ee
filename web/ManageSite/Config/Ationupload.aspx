<%@ Page Language="C#" AutoEventWireup="true" Inherits="ManageSite_Config_Ationupload" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>上传文件配置</title>
<script>
    // The extension lists are saved from their hidden fields: keep each in step with its list box ('|' between).
    function sync(lb, hf) {
        var l = document.getElementById(lb), a = [];
        for (var i = 0; i < l.options.length; i++) a.push(l.options[i].value);
        document.getElementById(hf).value = a.join('|');
    }
    function addExt(lb, hf) {
        var t = document.getElementById(lb + '_new'), v = t.value.replace(/^[\s.]+|\s+$/g, '');
        if (v) document.getElementById(lb).add(new Option(v, v));
        t.value = '';
        sync(lb, hf);
    }
    function delExt(lb, hf) {
        var l = document.getElementById(lb);
        for (var i = l.options.length - 1; i >= 0; i--) if (l.options[i].selected) l.remove(i);
        sync(lb, hf);
    }
</script>
</head>
<body>
<form id="myForm" runat="server">
    <table>
        <tr><td>上传目录：</td><td><asp:TextBox ID="UploadDirectoryName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="UploadDirectoryName" ErrorMessage="请填写上传目录" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="UploadDirectoryName" ValidationExpression="^[^:*?&quot;&lt;&gt;|]+$" ErrorMessage="目录名含有非法字符" /></td></tr>
        <tr><td>允许上传的图片类型：</td><td>
            <asp:ListBox ID="lbImage" runat="server" SelectionMode="Multiple" Rows="4" /><asp:HiddenField ID="hfImage" runat="server" />
            <input type="text" id="lbImage_new" size="6" /><input type="button" value="添加" onclick="addExt('lbImage', 'hfImage')" />
            <input type="button" value="删除选中" onclick="delExt('lbImage', 'hfImage')" /></td></tr>
        <tr><td>图片大小上限：</td><td><asp:TextBox ID="UploadImageTypeMaxSize" runat="server" />
            <asp:DropDownList ID="UploadImageTypeUnit" runat="server"><asp:ListItem Value="KB">KB</asp:ListItem><asp:ListItem Value="MB">MB</asp:ListItem></asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="UploadImageTypeMaxSize" ErrorMessage="请填写大小上限" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="UploadImageTypeMaxSize" ValidationExpression="^\d+$" ErrorMessage="大小上限须为整数" /></td></tr>
        <tr><td>允许上传的媒体类型：</td><td>
            <asp:ListBox ID="lbmedia" runat="server" SelectionMode="Multiple" Rows="4" /><asp:HiddenField ID="hfMedia" runat="server" />
            <input type="text" id="lbmedia_new" size="6" /><input type="button" value="添加" onclick="addExt('lbmedia', 'hfMedia')" />
            <input type="button" value="删除选中" onclick="delExt('lbmedia', 'hfMedia')" /></td></tr>
        <tr><td>媒体大小上限：</td><td><asp:TextBox ID="UploadMediaTypeMaxSize" runat="server" />
            <asp:DropDownList ID="UploadMediaTypeUnit" runat="server"><asp:ListItem Value="KB">KB</asp:ListItem><asp:ListItem Value="MB">MB</asp:ListItem></asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="UploadMediaTypeMaxSize" ErrorMessage="请填写大小上限" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="UploadMediaTypeMaxSize" ValidationExpression="^\d+$" ErrorMessage="大小上限须为整数" /></td></tr>
        <tr><td>允许上传的文件类型：</td><td>
            <asp:ListBox ID="lbfile" runat="server" SelectionMode="Multiple" Rows="4" /><asp:HiddenField ID="hfFile" runat="server" />
            <input type="text" id="lbfile_new" size="6" /><input type="button" value="添加" onclick="addExt('lbfile', 'hfFile')" />
            <input type="button" value="删除选中" onclick="delExt('lbfile', 'hfFile')" /></td></tr>
        <tr><td>文件大小上限：</td><td><asp:TextBox ID="UploadFileTypeMaxSize" runat="server" />
            <asp:DropDownList ID="UploadFileTypeUnit" runat="server"><asp:ListItem Value="KB">KB</asp:ListItem><asp:ListItem Value="MB">MB</asp:ListItem></asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="UploadFileTypeMaxSize" ErrorMessage="请填写大小上限" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator7" runat="server" ControlToValidate="UploadFileTypeMaxSize" ValidationExpression="^\d+$" ErrorMessage="大小上限须为整数" /></td></tr>
        <tr><td>缩略图宽×高：</td><td><asp:TextBox ID="iwidth" runat="server" /> × <asp:TextBox ID="iheight" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Submit" runat="server" Text="保存设置" OnClick="Submit_Click" />
</form>
</body>
</html>
