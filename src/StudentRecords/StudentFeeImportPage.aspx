<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StudentFeeImportPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<html><head><title>学生交费信息导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年级 <asp:DropDownList id="gradeList" runat="server" />
数据文件 <input id="upFile" type="file" runat="server" />
<asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清除" /> <asp:LinkButton id="cmdExit" runat="server">返回</asp:LinkButton>
文件(ACCESS/EXCEL/DBF/XML)的表依次为 学号、单据号、费用类别、付款方式、交费日期(yyyy-mm-dd hh:mi:ss)、交费金额、备注、是否减免 列
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<igtbl:UltraWebGrid id="dgData1" runat="server" />
</form>
</body></html>
