<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.kskmsc" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<html><head><title>博士招生考试科目导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<span style="display:none"><uc1:SearchYx id="SearchYx1" runat="server" /></span>
招生年度 <asp:DropDownList id="drpnj" runat="server" />
数据文件 <input id="upFile" type="file" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="upFile" ErrorMessage="请选择数据文件">*</asp:RequiredFieldValidator>
<asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" OnClientClick="if (!Page_ClientValidate('')) return false;" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清除" CausesValidation="False" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
文件(ACCESS/EXCEL/DBF/XML)的表需有 yxsdm, zydm, yjfxdm, yjfxmc, dsbh, dssx, kskmdm, kskmmc 列
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<igtbl:UltraWebGrid id="dgData1" runat="server" />
</form>
</body></html>
