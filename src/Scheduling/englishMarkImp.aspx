<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.englishMarkImp" %>
<html><head><title>学位英语成绩导入</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
成绩文件(ACCESS/EXCEL/DBF/XML, 表名 PY_YYTK_BXCJ):<input id="upFile" type="file" runat="server" />
<asp:Button id="Button1" runat="server" Text="上传导入" /> <asp:Button id="Button2" runat="server" Text="清空" Visible="False" /> <asp:Button id="Button3" runat="server" Text="返回" Visible="False" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" ShowFooter="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="kscj" HeaderText="考试成绩" />
<asp:BoundColumn DataField="ptcj" HeaderText="平时成绩" />
<asp:BoundColumn DataField="cxcj" HeaderText="存档成绩" />
<asp:BoundColumn DataField="dwpm" HeaderText="单位排名" />
<asp:BoundColumn DataField="qspm" HeaderText="全校排名" />
<asp:BoundColumn DataField="flag" HeaderText="标志" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
