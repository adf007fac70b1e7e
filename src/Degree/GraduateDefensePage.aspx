<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.GraduateDefensePage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>研究生答辩审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="CategoryList" runat="server" />
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
学号:<asp:TextBox id="StartIdTextBox" runat="server" />至<asp:TextBox id="txtexh" runat="server" />
<asp:LinkButton id="LinkButton1" runat="server">查询</asp:LinkButton>
<asp:LinkButton id="RejectAllButton" runat="server">全部通过</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" SortExpression="lwtm" />
<asp:BoundColumn DataField="lwlx" HeaderText="论文类型" />
<asp:BoundColumn DataField="lwrq" HeaderText="论文起止日期" />
<asp:BoundColumn DataField="lwdbrq" HeaderText="答辩日期" SortExpression="lwdbrq" />
<asp:TemplateColumn HeaderText="盲审"><ItemTemplate><asp:Label id="lblbz" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="Linkbutton2" runat="server" CommandName="Update">通过</asp:LinkButton> <asp:LinkButton id="Linkbutton3" runat="server" CommandName="Delete">重新答辩</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
