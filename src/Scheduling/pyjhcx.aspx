<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyjhcx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html>
<head><title>培养计划选课人数</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
课程编号:<asp:TextBox id="txtkcbh" runat="server" />
<asp:CheckBox id="chkglyxxs" runat="server" Text="只统计本院系学生" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="yxmc" HeaderText="开课院系" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
<asp:TemplateColumn HeaderText="学生"><ItemTemplate><asp:LinkButton id="lnkMx" runat="server" CommandName="Update">明细</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
