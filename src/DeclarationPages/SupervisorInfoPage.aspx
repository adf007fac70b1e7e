<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.SupervisorInfoPage" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../HTMLEditor.ascx" %>
<html><head><title>导师基本信息</title></head>
<body><form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<b>导师基本信息</b>
<table>
<tr><td>导师编号</td><td><asp:TextBox id="SupervisorIdBox" runat="server" /><asp:RequiredFieldValidator id="txtDSBHErr" runat="server" ControlToValidate="SupervisorIdBox" ErrorMessage="请输入导师编号">*</asp:RequiredFieldValidator></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="SupervisorNameBox" runat="server" /><asp:RequiredFieldValidator id="txtDSXMErr" runat="server" ControlToValidate="SupervisorNameBox" ErrorMessage="请输入姓名">*</asp:RequiredFieldValidator></td></tr>
<tr><td>所在院系</td><td><asp:DropDownList id="txtYXSH" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="GenderList" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox id="IdCardBox" runat="server" /></td></tr>
<tr><td>移动电话</td><td><asp:TextBox id="MobilePhoneBox" runat="server" /></td></tr>
<tr><td>职称</td><td><asp:DropDownList id="TitleList" runat="server" /></td></tr>
<tr><td>职务</td><td><asp:DropDownList id="PositionList" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:TextBox id="txtJG" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="PoliticalStatusList" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="EthnicityList" runat="server" /></td></tr>
<tr><td>出生日期</td><td><asp:TextBox id="BirthDateBox" runat="server" /></td></tr>
<tr><td>从事专业</td><td><asp:DropDownList id="BirthPlaceList" runat="server" /> <asp:DropDownList id="BirthPlaceDetailList" runat="server" /></td></tr>
<tr><td>单位电话</td><td><asp:TextBox id="WorkPhoneBox" runat="server" /></td></tr>
<tr><td>住宅电话</td><td><asp:TextBox id="HomePhoneBox" runat="server" /></td></tr>
<tr><td>E-mail</td><td><asp:TextBox id="txtEMAIL" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtEMAIL" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail 格式不对">*</asp:RegularExpressionValidator></td></tr>
<tr><td>文化程度</td><td><asp:DropDownList id="EducationLevelList" runat="server" /></td></tr>
<tr><td>学位</td><td><asp:DropDownList id="DegreeList" runat="server" /></td></tr>
<tr><td>获学历院校</td><td><asp:TextBox id="BachelorSchoolBox" runat="server" /></td></tr>
<tr><td>获学历时间</td><td><asp:TextBox id="BachelorGraduationDateBox" runat="server" /></td></tr>
<tr><td>获学位院校</td><td><asp:TextBox id="MasterSchoolBox" runat="server" /></td></tr>
<tr><td>获学位时间</td><td><asp:TextBox id="MasterGraduationDateBox" runat="server" /></td></tr>
<tr><td>所学专业</td><td><asp:DropDownList id="MajorList" runat="server" /></td></tr>
<tr><td>参加工作年月</td><td><asp:TextBox id="StartWorkDateBox" runat="server" /></td></tr>
<tr><td>导师类别</td><td><asp:DropDownList id="SupervisorTypeList" runat="server" /></td></tr>
<tr><td>批准硕导年月</td><td><asp:TextBox id="MasterApprovalDateBox" runat="server" /></td></tr>
<tr><td>批准博导年月</td><td><asp:TextBox id="DoctoralApprovalDateBox" runat="server" /></td></tr>
<tr><td>指导硕士起始年月</td><td><asp:TextBox id="DoctoralAuthorityDateBox" runat="server" /></td></tr>
<tr><td>指导博士起始年月</td><td><asp:TextBox id="MasterAuthorityDateBox" runat="server" /></td></tr>
<tr><td>资格信息</td><td><asp:TextBox id="QualificationBox" runat="server" /></td></tr>
<tr><td>是否院士</td><td><asp:DropDownList id="txtSFYS" runat="server" /></td></tr>
<tr><td>是否参与</td><td><asp:CheckBox id="txtSFCY" runat="server" /></td></tr>
<tr><td>一级学科</td><td><asp:DropDownList id="DisciplineList" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="RemarksBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>照片</td><td><asp:Image id="imgPhoto" runat="server" /><input id="file1" type="file" runat="server" /><asp:LinkButton id="LinkButton1" runat="server" CausesValidation="False">上传照片</asp:LinkButton></td></tr>
<tr><td>简历</td><td><uc1:HTMLEditor id="ContentEditor" runat="server" /></td></tr>
</table>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存退出" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form></body></html>
