<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.SupervisorApplicationPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="uc1" TagName="ssdssqbTab" Src="ssdssqbTab.ascx" %>
<html><head><title>硕士生指导教师申请表</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:ssdssqbTab id="SsdssqbTab1" runat="server" />
<b>硕士生指导教师申请表 基本信息</b>
<table>
<tr><td>用户代码</td><td><asp:TextBox id="UserCodeBox" runat="server" /></td><td>姓名</td><td><asp:TextBox id="txtXM" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="CollegeList" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="CollegeList" ErrorMessage="请选择院系">*</asp:RequiredFieldValidator></td>
<td>性别</td><td><asp:DropDownList id="GenderList" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>一级学科</td><td><asp:DropDownList id="FirstLevelDisciplineList" runat="server" AutoPostBack="True" /></td><td>二级学科</td><td><asp:DropDownList id="SecondLevelDisciplineList" runat="server" /></td></tr>
<tr><td>申请学科专业</td><td><asp:DropDownList id="ApplicationDisciplineList" runat="server" AutoPostBack="True" /></td>
<td>身份证号</td><td><asp:TextBox id="IdNumberBox" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="IdNumberBox" ErrorMessage="请输入身份证号">*</asp:RequiredFieldValidator></td></tr>
<tr><td>出生日期</td><td><igtxt:WebDateTimeEdit id="BirthDateBox" runat="server" /></td><td>民族</td><td><asp:DropDownList id="EthnicityList" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="PoliticalStatusList" runat="server" /></td><td>籍贯</td><td><asp:TextBox id="txtJG" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="txtJG" ErrorMessage="请输入籍贯">*</asp:RequiredFieldValidator></td></tr>
<tr><td>单位电话</td><td><asp:TextBox id="WorkPhoneBox" runat="server" /></td>
<td>住宅电话</td><td><asp:TextBox id="HomePhoneBox" runat="server" /></td></tr>
<tr><td>专业技术职务</td><td><asp:DropDownList id="TechnicalTitleList" runat="server" /></td>
<td>定职时间</td><td><igtxt:WebDateTimeEdit id="PositionStartDateBox" runat="server" /></td></tr>
<tr><td>行政职务</td><td><asp:DropDownList id="CurrentPostList" runat="server" /></td><td>最高学位</td><td><asp:DropDownList id="DegreeList" runat="server" /></td></tr>
<tr><td>获得时间</td><td><igtxt:WebDateTimeEdit id="AwardDateBox" runat="server" /></td><td>授予单位</td><td><asp:TextBox id="WorkUnitBox" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator9" runat="server" ControlToValidate="WorkUnitBox" ErrorMessage="请输入授予单位">*</asp:RequiredFieldValidator></td></tr>
<tr><td>最后学历</td><td><asp:TextBox id="EducationBox" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator10" runat="server" ControlToValidate="EducationBox" ErrorMessage="请输入最后学历">*</asp:RequiredFieldValidator></td>
<td>E-mail</td><td><asp:TextBox id="txtEMAIL" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtEMAIL" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail 格式不对">*</asp:RegularExpressionValidator></td></tr>
<tr><td>主要研究方向</td><td colspan="3"><asp:TextBox id="ResearchDirectionBox" runat="server" TextMode="MultiLine" Columns="60" /><asp:RequiredFieldValidator id="RequiredFieldValidator11" runat="server" ControlToValidate="ResearchDirectionBox" ErrorMessage="请输入主要研究方向">*</asp:RequiredFieldValidator></td></tr>
<tr><td>专长</td><td colspan="3"><asp:TextBox id="SpecialtyBox" runat="server" /></td></tr>
<tr><td>申请日期</td><td><igtxt:WebDateTimeEdit id="ApplicationDateBox" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator12" runat="server" ControlToValidate="txtXM" ErrorMessage="姓名为空" Enabled="False">*</asp:RequiredFieldValidator><asp:RequiredFieldValidator id="RequiredFieldValidator13" runat="server" ControlToValidate="UserCodeBox" ErrorMessage="用户代码为空" Enabled="False">*</asp:RequiredFieldValidator></td></tr>
</table>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存继续" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存退出" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="退出" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form></body></html>
