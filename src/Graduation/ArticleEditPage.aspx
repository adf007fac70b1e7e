<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ArticleEditPage" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../HTMLEditor.ascx" %>
<html><head><title>论文要求发布</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:TextBox id="txtid" runat="server" Visible="False" />
标题:<asp:TextBox id="txtTitle" runat="server" /><br />
发布单位:<asp:TextBox id="txtPublishUnit" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtPublishUnit" ErrorMessage="请输入发布单位" Display="Dynamic">*</asp:RequiredFieldValidator><br />
发布日期:<asp:TextBox id="txtPublishDate" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtPublishDate" ErrorMessage="请输入发布日期" Display="Dynamic">*</asp:RequiredFieldValidator>
截止日期:<asp:TextBox id="txtDeadline" runat="server" /><br />
内容:<uc1:HTMLEditor id="HTMLEditor1" runat="server" /><br />
附件:<input id="filefj" type="file" runat="server" /> <asp:HyperLink id="linkAttachment" runat="server" /><asp:TextBox id="txtAttachment" runat="server" Visible="False" /><br />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
