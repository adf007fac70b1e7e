<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.PublishAddPage" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../HTMLEditor.ascx" %>
<html><head><title>发布信息</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:TextBox id="txtid" runat="server" Visible="False" />
标题:<asp:TextBox id="TitleBox" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="TitleBox" ErrorMessage="请输入标题" Display="Dynamic">*</asp:RequiredFieldValidator><br />
发布单位:<asp:TextBox id="PublisherBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="PublisherBox" ErrorMessage="请输入发布单位" Display="Dynamic">*</asp:RequiredFieldValidator><br />
发布日期:<asp:TextBox id="PublishDateBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="PublishDateBox" ErrorMessage="请输入发布日期" Display="Dynamic">*</asp:RequiredFieldValidator>
截止日期:<asp:TextBox id="DeadlineBox" runat="server" /><br />
内容:<uc1:HTMLEditor id="HTMLEditor1" runat="server" /><br />
附件:<input id="filefj" type="file" runat="server" /><br />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="PublishListPage.aspx">返回</asp:HyperLink>
</form>
</body></html>
