<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwsb_tdxl" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<html>
<head><title>同等学力硕士学位上报</title></head>
<body>
<form id="Form1" method="post" runat="server">
授学位日期 从 <igtxt:WebDateTimeEdit id="txtksrq" runat="server" Text="1900-01-01" /> 到 <igtxt:WebDateTimeEdit id="txtjzrq" runat="server" Text="2099-12-31" />
<asp:LinkButton id="cmdQuery" runat="server">查询</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出上报库</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server">导出名单</asp:LinkButton>
<asp:LinkButton id="Linkbutton2" runat="server">导出照片</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<igtbl:UltraWebGrid id="dgData" runat="server" />
</form>
</body>
</html>
