<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StudentArrearsImportPage" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<html><head><title>学生欠费信息导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
年度 <asp:TextBox id="yearBox" runat="server" Width="50" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="yearBox" ValidationExpression="\d{4}" ErrorMessage="年度为四位数字">*</asp:RegularExpressionValidator>
数据文件 <input id="upFile" type="file" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="upFile" ErrorMessage="请选择数据文件">*</asp:RequiredFieldValidator>
<asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" OnClientClick="if (!Page_ClientValidate('')) return false;" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清除" CausesValidation="False" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
文件(ACCESS/EXCEL/DBF/XML)的表需有 xh 列: 其中的学生为欠费, 其余学生不欠费
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<igtbl:UltraWebGrid id="dgData1" runat="server" />
</form>
</body></html>
