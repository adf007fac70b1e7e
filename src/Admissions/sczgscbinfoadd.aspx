<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.sczgscbinfoadd" %>
<html><head><title>上传资格审查表</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<h3>上传资格审查表</h3>
<table>
<tr><td>名称</td><td><asp:TextBox id="txtMC" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtMC" ErrorMessage="请输入名称" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>文件</td><td><input id="myFile" type="file" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="myFile" ErrorMessage="请选择文件" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtBZ" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="sczgscbInfo.aspx">返回</asp:HyperLink>
</form>
</body></html>
