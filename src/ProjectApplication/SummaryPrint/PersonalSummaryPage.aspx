<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.PersonalSummaryPage" %>
<%@ Register TagPrefix="uc1" TagName="ssdssqbTab" Src="ssdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>近三年科研情况汇总</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:ssdssqbTab id="SsdssqbTab1" runat="server" />
<b>近三年科研情况汇总</b>
<table border="1">
<tr><td>获国家级奖</td><td><asp:TextBox id="SocialInsuranceAmountBox" runat="server" /></td></tr>
<tr><td>获部省级奖</td><td><asp:TextBox id="HousingFundAmountBox" runat="server" /></td></tr>
<tr><td>发表论文</td><td><asp:TextBox id="PublishedWorksBox" runat="server" /></td></tr>
<tr><td>出版著作</td><td><asp:TextBox id="SubsidiaryOrgBox" runat="server" /></td></tr>
<tr><td>出版教材</td><td><asp:TextBox id="SubsidiaryAbbrevBox" runat="server" /></td></tr>
<tr><td>完成国家级项目</td><td><asp:TextBox id="ForeignProjectNameBox" runat="server" /></td></tr>
<tr><td>完成省部级项目</td><td><asp:TextBox id="ForeignProjectUnitBox" runat="server" /></td></tr>
<tr><td>经费到款(万元)</td><td><asp:TextBox id="PaymentDeductionBox" runat="server" /></td></tr>
<tr><td>承担国家级项目</td><td><asp:TextBox id="DomesticProjectNameBox" runat="server" /></td></tr>
<tr><td>承担省部级项目</td><td><asp:TextBox id="DomesticProjectUnitBox" runat="server" /></td></tr>
<tr><td>现有经费(万元)</td><td><asp:TextBox id="CreditPointsBox" runat="server" /></td></tr>
</table>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存退出" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
