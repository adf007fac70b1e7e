<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions2.dataimpxlbs" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<html><head><title>学历博士新生导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
年级 <asp:TextBox id="YearTextBox" runat="server" Width="50" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="YearTextBox" ErrorMessage="请输入年级">*</asp:RequiredFieldValidator>
入学日期 <asp:TextBox id="EnrollDateTextBox" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="EnrollDateTextBox" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="入学日期的格式为 yyyy-mm-dd">*</asp:RegularExpressionValidator><br>
数据文件(ACCESS/EXCEL/DBF/XML) <input id="upFile" type="file" runat="server" />
<asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" OnClientClick="if (!Page_ClientValidate('')) return false;" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清除" CausesValidation="False" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<igtbl:UltraWebGrid id="dgData1" runat="server" />
</form>
</body></html>
