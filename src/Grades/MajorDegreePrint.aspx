<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.MajorDegreePrint" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchZyxwsXslb" Src="../SearchZyxwsXslb.ascx" %>
<html><head><title>专业学位研究生成绩单打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy1 id="SearchYxZy1" runat="server" /> <uc1:SearchZyxwsXslb id="SearchZyxwsXslb1" runat="server" />
<asp:DropDownList id="DegreeTypeDropDown" runat="server" Visible="False" /><br>
学号:<asp:TextBox id="StudentIdFromBox" runat="server" Width="90" />到<asp:TextBox id="txtexh" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" SortExpression="rxrq" />
<asp:BoundColumn DataField="xf" HeaderText="总学分" SortExpression="xf" />
<asp:BoundColumn DataField="xf1" HeaderText="学位课学分" SortExpression="xf1" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
