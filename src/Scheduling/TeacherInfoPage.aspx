<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.TeacherInfoPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>教师个人信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>教师编号</td><td><asp:TextBox id="TeacherCodeBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="TeacherCodeBox" ErrorMessage="教师编号不能为空">*</asp:RequiredFieldValidator></td>
<td>姓名</td><td><asp:TextBox id="TeacherNameBox" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="TeacherNameBox" ErrorMessage="姓名不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="GenderDropDown" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList></td>
<td>出生日期</td><td><igtxt:WebDateTimeEdit id="BirthDateEdit" runat="server" /></td></tr>
<tr><td>所属院系</td><td><asp:DropDownList id="drossyx" runat="server" /></td><td>导师编号</td><td><asp:TextBox id="TutorCodeBox" runat="server" /></td></tr>
<tr><td>职务</td><td><asp:DropDownList id="PositionDropDown" runat="server" /></td><td>职称</td><td><asp:DropDownList id="TitleDropDown" runat="server" /></td></tr>
<tr><td>获职称时间</td><td><igtxt:WebDateTimeEdit id="TitleDateEdit" runat="server" /></td><td>兼职教师</td><td><asp:DropDownList id="QualificationDropDown" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="PoliticalStatusDropDown" runat="server" /></td><td>民族</td><td><asp:DropDownList id="EthnicityDropDown" runat="server" /></td></tr>
<tr><td>学历</td><td><asp:DropDownList id="EducationDropDown" runat="server" /></td><td>学位</td><td><asp:DropDownList id="DegreeDropDown" runat="server" /></td></tr>
<tr><td>毕业院校</td><td><asp:DropDownList id="GraduateSchoolDropDown" runat="server" /></td><td>毕业专业</td><td><asp:TextBox id="GraduateMajorBox" runat="server" /></td></tr>
<tr><td>毕业日期</td><td><igtxt:WebDateTimeEdit id="GraduationDateEdit" runat="server" /></td><td>授学位单位</td><td><asp:DropDownList id="DegreeUnitDropDown" runat="server" /></td></tr>
<tr><td>授学位时间</td><td><igtxt:WebDateTimeEdit id="DegreeDateEdit" runat="server" /></td><td>身份证号</td><td><asp:TextBox id="IdNumberBox" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:TextBox id="NativePlaceBox" runat="server" /></td><td>工作单位</td><td><asp:TextBox id="WorkUnitBox" runat="server" /></td></tr>
<tr><td>工作电话</td><td><asp:TextBox id="WorkPhoneBox" runat="server" /></td><td>传真</td><td><asp:TextBox id="WorkFaxBox" runat="server" /></td></tr>
<tr><td>手机</td><td><asp:TextBox id="MobileBox" runat="server" /></td><td>Email</td><td><asp:TextBox id="EmailBox" runat="server" /></td></tr>
<tr><td>个人简介</td><td colspan="3"><asp:TextBox id="PersonalResumeBox" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" />
</form>
</body></html>
