<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CombinedCourseScorePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>组合课程成绩生成</title></head>
<body>
<form id="Form1" method="post" runat="server">
组合课程编号 <asp:TextBox id="CombinedCourseCodeTextBox" runat="server" AutoPostBack="True" /> <asp:Label id="CombinedCourseNameLabel" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
学期 <asp:DropDownList id="TermDropDown" runat="server" /> <asp:Button id="GenerateButton" runat="server" Text="生成成绩" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="kcbh">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="组合课程编号" />
<asp:BoundColumn DataField="zkcmc" HeaderText="组合课程名称" />
<asp:BoundColumn DataField="zkkcbh" HeaderText="子课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="子课程名称" />
<asp:BoundColumn DataField="szcjbl" HeaderText="所占成绩比例" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
