<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.FacultyScholarshipList" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>院系奖学金管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年级:<asp:DropDownList id="dronj" runat="server" /> 学生类别:<asp:DropDownList id="StudentTypeList" runat="server" /> 奖励等级:<asp:DropDownList id="AwardLevelList" runat="server" /> 年度:<asp:DropDownList id="YearList" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">新增</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="jlmc" HeaderText="奖励名称" />
<asp:BoundColumn DataField="jlje" HeaderText="金额" />
<asp:BoundColumn DataField="jlsj" HeaderText="获奖时间" />
<asp:BoundColumn DataField="djr" HeaderText="登记人" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
