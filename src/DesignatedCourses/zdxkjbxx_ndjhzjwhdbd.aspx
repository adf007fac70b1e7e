<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.CourseYearPlanEditPage" %>
<html><head><title>重点学科年度计划与总结</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>重点学科</td><td><asp:DropDownList id="CourseDropDownList" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="CourseDropDownList" ErrorMessage="请选择重点学科">*</asp:RequiredFieldValidator></td></tr>
<tr><td>年度</td><td><asp:TextBox id="YearTextBox" runat="server" /></td></tr>
<tr><td>工作计划</td><td><asp:TextBox id="txturl1" runat="server" /><asp:LinkButton id="btnUp1" runat="server" Visible="False" CausesValidation="False">重新上传</asp:LinkButton> <asp:LinkButton id="DeleteFileButton1" runat="server" Visible="False" CausesValidation="False">删除附件</asp:LinkButton><asp:Label id="lblName1" runat="server">上传:</asp:Label><input id="file1" type="file" runat="server" /></td></tr>
<tr><td>工作总结</td><td><asp:TextBox id="txturl2" runat="server" /><asp:LinkButton id="btnUp2" runat="server" Visible="False" CausesValidation="False">重新上传</asp:LinkButton> <asp:LinkButton id="DeleteFileButton2" runat="server" Visible="False" CausesValidation="False">删除附件</asp:LinkButton><asp:Label id="lblName2" runat="server">上传:</asp:Label><input id="File2" type="file" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="RemarkTextBox" runat="server" /></td></tr>
</table>
<div style="display:none">
<asp:TextBox id="BusinessNameTextBox" runat="server" /><asp:TextBox id="CreditHoursTextBox" runat="server" /><asp:TextBox id="Textbox2" runat="server" /><asp:TextBox id="Textbox3" runat="server" /><asp:DropDownList id="Dropdownlist5" runat="server" />
<asp:TextBox id="Textbox5" runat="server" /><asp:TextBox id="Textbox6" runat="server" /><asp:TextBox id="Textbox7" runat="server" /><asp:TextBox id="Textbox8" runat="server" /><asp:TextBox id="Textbox9" runat="server" /><asp:TextBox id="Textbox10" runat="server" /><asp:TextBox id="Textbox11" runat="server" /><asp:CheckBox id="CheckBox1" runat="server" />
<asp:TextBox id="txtgoUrlName1" runat="server" /><asp:TextBox id="txtgoUrlName2" runat="server" /><asp:TextBox id="txtgoUrlName3" runat="server" />
</div>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" Visible="False" /> <asp:LinkButton id="linkPrv" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="zdxkjbxx_ndjhzjwh.aspx">返回</asp:HyperLink>
</form>
</body></html>
