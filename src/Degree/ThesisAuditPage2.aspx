<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.ThesisAuditPage2" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>学历生论文答辩审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="CategoryList" runat="server" />
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
<asp:LinkButton id="LinkButton1" runat="server">查询</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" SortExpression="lwtm" />
<asp:BoundColumn DataField="lwlx" HeaderText="论文类型" />
<asp:BoundColumn DataField="lwztc" HeaderText="主题词" />
<asp:BoundColumn DataField="lwrq" HeaderText="论文起止日期" />
<asp:BoundColumn DataField="lwdbrq" HeaderText="答辩日期" SortExpression="lwdbrq" />
<asp:BoundColumn DataField="ywlwtm" HeaderText="英文题目" />
<asp:BoundColumn DataField="ywztc" HeaderText="英文主题词" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
