<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.OpenClassPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html>
<head><title>公共课开课班级</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期 <asp:DropDownList id="TermList" runat="server" />
<uc1:SearchYx id="SearchYx1" runat="server" />
课程编号 <asp:TextBox id="CourseCodeBox" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowSorting="True">
	<Columns>
		<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" SortExpression="kcbh" />
		<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" SortExpression="kcmc" />
		<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
		<asp:BoundColumn DataField="xsmc" HeaderText="开课院系" />
		<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
		<asp:BoundColumn DataField="kczxs" HeaderText="总学时" />
		<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
		<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
		<asp:BoundColumn DataField="jsdz" HeaderText="上课地点" />
		<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
		<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" SortExpression="xkrs" />
		<asp:BoundColumn DataField="id" Visible="False" />
		<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
	</Columns>
</asp:DataGrid>
</form>
</body>
</html>
