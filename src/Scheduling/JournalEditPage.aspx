<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.JournalEditPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html>
<head><title>期刊信息维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>期刊号</td><td><asp:TextBox id="JournalCodeBox" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="JournalCodeBox" ErrorMessage="期刊号不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>期刊名称</td><td><asp:TextBox id="JournalTitleBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="JournalTitleBox" ErrorMessage="期刊名称不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>期刊类别</td><td><asp:DropDownList id="JournalCategoryList" runat="server" /></td></tr>
<tr><td>创刊日期</td><td><igtxt:WebDateTimeEdit id="FoundedDate" runat="server" /></td></tr>
<tr><td>主办单位</td><td><asp:TextBox id="SponsorBox" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:TextBox id="SponsorAddressBox" runat="server" /></td></tr>
<tr><td>Email</td><td><asp:TextBox id="txtmail" runat="server" /></td></tr>
<tr><td>期刊简介</td><td><asp:TextBox id="JournalIntroBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="RemarksBox" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="JournalMaintenancePage.aspx">返回</asp:HyperLink>
</form>
</body>
</html>
