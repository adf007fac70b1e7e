<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions2.dataimpcscj" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<html><head><title>入学考试成绩导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
年度 <asp:TextBox id="nd" runat="server" Width="50" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="nd" ErrorMessage="请输入年度">*</asp:RequiredFieldValidator><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="nd" ValidationExpression="\d{4}" ErrorMessage="年度为四位数字">*</asp:RegularExpressionValidator>
成绩类别 <asp:DropDownList id="drplb" runat="server" AutoPostBack="True"><asp:ListItem Value="1">硕士初试</asp:ListItem><asp:ListItem Value="2">硕士复试</asp:ListItem><asp:ListItem Value="3">硕士录取</asp:ListItem></asp:DropDownList><br>
数据文件(ACCESS/EXCEL/DBF/XML) <input id="upFile" type="file" runat="server" />
<asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" OnClientClick="if (!Page_ClientValidate('')) return false;" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清除" CausesValidation="False" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<igtbl:UltraWebGrid id="dgData1" runat="server" />
</form>
</body></html>
