<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.picfile" %>
<html><head><title>插入图片</title></head>
<body><form id="Form1" runat="server" enctype="multipart/form-data">
<asp:Label id="Label1" runat="server">图片文件:</asp:Label><input id="File1" type="file" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="File1" ErrorMessage="请选取图片文件" Display="None" /><br>
<asp:Label id="Label2" runat="server">说明:</asp:Label><asp:TextBox id="TextBox1" runat="server" /><br>
<asp:Label id="Label3" runat="server">对齐:</asp:Label><asp:DropDownList id="drpAlign" runat="server" /><br>
<asp:Label id="Label4" runat="server">边框:</asp:Label><asp:TextBox id="txtBorderWidth" runat="server" Width="40" /><br>
<asp:Button id="cmdUpFile" runat="server" Text="上传并插入" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
