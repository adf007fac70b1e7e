<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.rkjsedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html>
<head><title>任课教师信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>教师编号</td><td><asp:TextBox id="staffCodeBox" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="staffCodeBox" ErrorMessage="请输入教师编号">*</asp:RequiredFieldValidator></td>
<td>姓名</td><td><asp:TextBox id="staffNameBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="staffNameBox" ErrorMessage="请输入姓名">*</asp:RequiredFieldValidator></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="genderDrop" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList></td>
<td>出生日期</td><td><igtxt:WebDateTimeEdit id="birthDateEdit" runat="server" /></td></tr>
<tr><td>所属院系</td><td><asp:DropDownList id="drossyx" runat="server" /></td>
<td>导师编号</td><td><asp:TextBox id="tutorCodeBox" runat="server" /></td></tr>
<tr><td>岗位职务</td><td><asp:DropDownList id="positionDrop" runat="server" /></td>
<td>专业技术职务</td><td><asp:DropDownList id="jobTitleDrop" runat="server" /></td></tr>
<tr><td>获职称时间</td><td><igtxt:WebDateTimeEdit id="titleDateEdit" runat="server" /></td>
<td>是否兼职教师</td><td><asp:DropDownList id="fullTimeDrop" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="ethnicDrop" runat="server" /></td>
<td>政治面貌</td><td><asp:DropDownList id="politicalDrop" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:TextBox id="nativePlaceBox" runat="server" /></td>
<td>身份证号</td><td><asp:TextBox id="idNumberBox" runat="server" /></td></tr>
<tr><td>学历</td><td><asp:DropDownList id="educationDrop" runat="server" /></td>
<td>学位</td><td><asp:DropDownList id="degreeDrop" runat="server" /></td></tr>
<tr><td>毕业院校</td><td><asp:DropDownList id="graduateSchoolDrop" runat="server" /></td>
<td>毕业日期</td><td><igtxt:WebDateTimeEdit id="graduationDateEdit" runat="server" /></td></tr>
<tr><td>毕业专业</td><td><asp:TextBox id="majorBox" runat="server" /></td>
<td>授学位单位</td><td><asp:DropDownList id="degreeSchoolDrop" runat="server" /></td></tr>
<tr><td>授学位时间</td><td><igtxt:WebDateTimeEdit id="degreeDateEdit" runat="server" /></td>
<td>工作单位</td><td><asp:TextBox id="workUnitBox" runat="server" /></td></tr>
<tr><td>工作电话</td><td><asp:TextBox id="workPhoneBox" runat="server" /></td>
<td>传真</td><td><asp:TextBox id="workFaxBox" runat="server" /></td></tr>
<tr><td>手机号码</td><td><asp:TextBox id="mobileBox" runat="server" /></td>
<td>Email</td><td><asp:TextBox id="emailBox" runat="server" /></td></tr>
<tr><td>个人简介</td><td colspan="3"><asp:TextBox id="bioBox" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="StaffEntryPage.aspx">返回</asp:HyperLink>
</form>
</body>
</html>
