<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkxmxxdr" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>重点学科学科项目导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
数据文件(ACCESS/EXCEL/DBF/XML) <input id="upFile" type="file" runat="server" />
<asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清除" CausesValidation="False" /> <asp:LinkButton id="lnkToExcel" runat="server" CausesValidation="False">导出模板</asp:LinkButton> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
重点学科代码对照 <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="id" HeaderText="重点学科代码" />
<asp:BoundColumn DataField="xkmc" HeaderText="学科名称" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
