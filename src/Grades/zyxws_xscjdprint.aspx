<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.zyxws_xscjdprint" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchZyxwsXslb" Src="../SearchZyxwsXslb.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>专业学位研究生成绩单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy1 id="SearchYxZy1" runat="server" /> <uc1:SearchZyxwsXslb id="SearchZyxwsXslb1" runat="server" /><br>
学号从:<asp:TextBox id="txtbxh" runat="server" Width="90" /> 到:<asp:TextBox id="txtexh" runat="server" Width="90" />
成绩单:<asp:DropDownList id="drpcjdlb" runat="server"><asp:ListItem Value="存档">存档</asp:ListItem><asp:ListItem Value="答辩">答辩</asp:ListItem></asp:DropDownList>
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">导出</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<PagerStyle Visible="False" />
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
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
