<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.StudentDataImportPage2" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学历博士新生导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
年级:<asp:TextBox id="YearTextBox" runat="server" Columns="6" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="YearTextBox" ErrorMessage="年级不可为空">*</asp:RequiredFieldValidator>
入学日期:<asp:TextBox id="EnrollDateTextBox" runat="server" Columns="10" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="EnrollDateTextBox" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="入学日期格式为 yyyy-mm-dd">*</asp:RegularExpressionValidator>
<asp:DropDownList id="ActionTypeList" runat="server" Visible="False" /><br>
数据文件(DBF/XML):<input id="upFile" type="file" runat="server" /> <asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" OnClientClick="if (!Page_ClientValidate('')) return false;" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清除临时数据" CausesValidation="False" />
<asp:Button id="ShowStagingButton" runat="server" Text="验证数据" CausesValidation="False" /> <asp:Button id="TransferButton" runat="server" Text="转入学籍库" Enabled="False" CausesValidation="False" />
<asp:Button id="ErrorImportButton" runat="server" Text="隐藏导入数据" CausesValidation="False" /><asp:Button id="StudentImportButton" runat="server" Text="显示导入数据" Visible="False" CausesValidation="False" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">退出</asp:LinkButton>
<igtbl:UltraWebGrid id="dgData1" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="True" AllowPaging="True" PageSize="10" Visible="False"><PagerStyle Visible="False" /></asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" Visible="False" />
</form>
</body></html>
