<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwsbinfolist" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>学位上报信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SeachSel id="SeachSel1" runat="server" />
<asp:LinkButton id="cmdQuery" runat="server">查询</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="mz" HeaderText="民族" />
<asp:BoundColumn DataField="jg" HeaderText="籍贯" />
<asp:BoundColumn DataField="zzmm" HeaderText="政治面貌" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Update">编辑</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
