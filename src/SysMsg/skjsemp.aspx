<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.skjsemp" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>教室信息导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
数据文件(DBF/XML):<input id="upFile" type="file" runat="server" /> <asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清除临时数据" CausesValidation="False" />
<asp:Button id="btnyzsjwzx" runat="server" Text="验证数据" CausesValidation="False" /> <asp:Button id="btnzzsb" runat="server" Text="转入教室库" Enabled="False" CausesValidation="False" />
<asp:Button id="HideResultButton" runat="server" Text="隐藏导入数据" CausesValidation="False" /><asp:Button id="ShowResultButton" runat="server" Text="显示导入数据" Visible="False" CausesValidation="False" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">退出</asp:LinkButton>
<igtbl:UltraWebGrid id="dgData1" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="True" AllowPaging="True" PageSize="10" Visible="False"><PagerStyle Visible="False" /></asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" Visible="False" />
</form>
</body></html>
