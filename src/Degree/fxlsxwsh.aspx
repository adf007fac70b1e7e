<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DegreeApprovalListPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>专业学位论文审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="StudentTypeDropDown" runat="server" />
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
<asp:LinkButton id="LinkButton1" runat="server">查询</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="lwlx" HeaderText="论文类型" />
<asp:BoundColumn DataField="lwztc" HeaderText="主题词" />
<asp:BoundColumn DataField="lwrq" HeaderText="论文起止" />
<asp:BoundColumn DataField="lwdbrq" HeaderText="答辩日期" />
<asp:BoundColumn DataField="ywlwtm" HeaderText="英文题目" />
<asp:BoundColumn DataField="ywztc" HeaderText="英文主题词" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">审核</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
