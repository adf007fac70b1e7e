<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentLoan.zxdkInfo" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../HTMLEditor.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>助学贷款须知</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<table>
<tr><td>发布日期</td><td><igtxt:WebDateTimeEdit id="txtfbrq" runat="server" /></td></tr>
<tr><td>内容</td><td><uc1:HTMLEditor id="HTMLEditor1" runat="server" /></td></tr>
<tr><td><asp:Label id="lblName1" runat="server">附件名称</asp:Label></td><td><asp:TextBox id="txtName1" runat="server" /> <input id="file1" type="file" runat="server" />
<asp:TextBox id="txturl1" runat="server" Visible="False" /><asp:TextBox id="txtgoUrlName1" runat="server" Visible="False" />
<asp:LinkButton id="btnUp1" runat="server" Visible="False">上传</asp:LinkButton><asp:LinkButton id="delfj1" runat="server" Visible="False">删除附件</asp:LinkButton></td></tr>
</table>
</form>
</body></html>
