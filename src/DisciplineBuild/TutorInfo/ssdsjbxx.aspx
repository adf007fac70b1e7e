<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DisciplineBuild.TutorInfo.TutorInfoPage" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="BasicInfoTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../../HTMLEditor.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>导师基本信息</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<uc1:BasicInfoTab id="BasicInfoTab1" runat="server" />
<table>
<tr><td>导师编号</td><td><asp:TextBox id="TutorNumber" runat="server" /><asp:RequiredFieldValidator id="txtDSBHErr" runat="server" ControlToValidate="TutorNumber" ErrorMessage="请输入导师编号">*</asp:RequiredFieldValidator></td>
<td>姓名</td><td><asp:TextBox id="TutorName" runat="server" /><asp:RequiredFieldValidator id="txtDSXMErr" runat="server" ControlToValidate="TutorName" ErrorMessage="请输入姓名">*</asp:RequiredFieldValidator></td>
<td rowspan="4"><asp:Image id="imgPhoto" runat="server" AlternateText="照片" /><br><input id="file1" type="file" runat="server" /><asp:LinkButton id="LinkButton1" runat="server" CausesValidation="False">上传照片</asp:LinkButton></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="txtYXSH" runat="server" /></td><td>性别</td><td><asp:DropDownList id="GenderCode" runat="server" /></td></tr>
<tr><td>出生日期</td><td><igtxt:WebDateTimeEdit id="BirthDate" runat="server" /></td><td>身份证号</td><td><asp:TextBox id="IdCardNumber" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="EthnicityCode" runat="server" /></td><td>政治面貌</td><td><asp:DropDownList id="PoliticalStatusCode" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:TextBox id="txtJG" runat="server" /></td><td>职称</td><td><asp:DropDownList id="TitleCode" runat="server" /></td></tr>
<tr><td>职务</td><td><asp:DropDownList id="PositionCode" runat="server" /></td><td>参加工作年月</td><td><asp:TextBox id="WorkStartDate" runat="server" /></td></tr>
<tr><td>办公电话</td><td><asp:TextBox id="WorkPhoneNumber" runat="server" /></td><td>住宅电话</td><td><asp:TextBox id="HomePhoneNumber" runat="server" /></td></tr>
<tr><td>移动电话</td><td><asp:TextBox id="MobileNumber" runat="server" /></td><td>Email</td><td><asp:TextBox id="txtEMAIL" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtEMAIL" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Email 格式不正确">*</asp:RegularExpressionValidator></td></tr>
<tr><td>从事专业1</td><td><asp:DropDownList id="FirstMajorCode" runat="server" /></td><td>从事专业2</td><td><asp:DropDownList id="SecondMajorCode" runat="server" /></td></tr>
<tr><td>从事专业3</td><td><asp:DropDownList id="ThirdMajorCode" runat="server" /></td><td>一级学科</td><td><asp:DropDownList id="ResearchDisciplineList" runat="server" /><asp:TextBox id="ResearchDisciplineCode" runat="server" Visible="False" /></td></tr>
<tr><td>文化程度</td><td><asp:DropDownList id="EducationLevelCode" runat="server" /></td><td>最高学位</td><td><asp:DropDownList id="DegreeCode" runat="server" /></td></tr>
<tr><td>获学位院校</td><td><asp:TextBox id="MasterSchool" runat="server" /></td><td>获学位时间</td><td><igtxt:WebDateTimeEdit id="MasterGraduationTime" runat="server" /></td></tr>
<tr><td>获学历院校</td><td><asp:TextBox id="BachelorSchool" runat="server" /></td><td>获学历时间</td><td><igtxt:WebDateTimeEdit id="BachelorGraduationTime" runat="server" /></td></tr>
<tr><td>所学专业</td><td><asp:DropDownList id="MajorName" runat="server" /></td><td>导师类别</td><td><asp:DropDownList id="TutorCategoryCode" runat="server" /></td></tr>
<tr><td>批准硕导年月</td><td><asp:TextBox id="SupervisorStartDate" runat="server" /></td><td>批准博导年月</td><td><asp:TextBox id="SupervisorAppointmentDate" runat="server" /></td></tr>
<tr><td>指导硕士起始年月</td><td><asp:TextBox id="MasterQualifyDate" runat="server" /></td><td>指导博士起始年月</td><td><asp:TextBox id="DoctorQualifyDate" runat="server" /></td></tr>
<tr><td>在岗情况</td><td><asp:DropDownList id="PoliticalInfoList" runat="server"><asp:ListItem Value="1">在岗</asp:ListItem><asp:ListItem Value="2">退休</asp:ListItem><asp:ListItem Value="3">调离</asp:ListItem><asp:ListItem Value="4">出国</asp:ListItem><asp:ListItem Value="5">过世</asp:ListItem><asp:ListItem Value="6">其他</asp:ListItem></asp:DropDownList></td>
<td>是否院士</td><td><asp:DropDownList id="txtSFYS" runat="server" /> <asp:CheckBox id="txtSFCY" runat="server" Text="招生" /></td></tr>
<tr><td>研究方向</td><td colspan="3"><asp:TextBox id="ResearchDirection" runat="server" Width="400" /></td></tr>
<tr><td>学术兼职</td><td colspan="3"><asp:TextBox id="AcademicAchievements" runat="server" TextMode="MultiLine" Width="400" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="Remarks" runat="server" TextMode="MultiLine" Width="400" /></td></tr>
<tr><td>导师简介</td><td colspan="3"><uc1:HTMLEditor id="ContentEditor" runat="server" /></td></tr>
</table>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存并返回" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="valSum" runat="server" />
</form>
</body></html>
