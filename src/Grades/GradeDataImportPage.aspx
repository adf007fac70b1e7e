<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GradeDataImportPage" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<html><head><title>同等学力成绩导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
年度 <asp:TextBox id="YearTextBox" runat="server" Width="50" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="YearTextBox" ValidationExpression="\d{4}" ErrorMessage="年度为四位数字">*</asp:RegularExpressionValidator>
学期 <asp:DropDownList id="drptermcode" runat="server" /> 修读学期 <asp:DropDownList id="ElectiveTermDropDown" runat="server" />
课程编号 <asp:TextBox id="CourseCodeTextBox" runat="server" />
<asp:RadioButton id="rdosh" runat="server" GroupName="xwk" Text="学位课" /> <asp:RadioButton id="rdosh1" runat="server" GroupName="xwk" Text="非学位课" Checked="True" /><br>
数据文件 <input id="upFile" type="file" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="upFile" ErrorMessage="请选择数据文件">*</asp:RequiredFieldValidator>
<asp:Button id="Button1" runat="server" Text="导入" /> <asp:Button id="btnClear" runat="server" Text="清除" CausesValidation="False" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<asp:Label id="RemarkLabel" runat="server">文件(ACCESS/EXCEL/DBF/XML)的表需有 xh、cj、kcxf 列</asp:Label>
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<igtbl:UltraWebGrid id="dgData1" runat="server" />
</form>
</body></html>
