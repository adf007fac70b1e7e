<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyfa_searchprint" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>培养方案打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="StudentTypeDropDown" runat="server">
<asp:ListItem Value="10">硕士</asp:ListItem><asp:ListItem Value="11">博士</asp:ListItem><asp:ListItem Value="12">硕博连读</asp:ListItem>
<asp:ListItem Value="20">专业学位</asp:ListItem><asp:ListItem Value="30">同等学力硕士</asp:ListItem><asp:ListItem Value="31">同等学力博士</asp:ListItem>
</asp:DropDownList>
年度:<asp:DropDownList id="drond" runat="server" />
<uc1:SearchYx id="SearchYx1" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="zydm" AllowPaging="True" PageSize="14" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" />
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" />
<asp:BoundColumn DataField="jwzydm" HeaderText="教委专业代码" />
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:BoundColumn DataField="xwxf" HeaderText="学位课学分" />
<asp:BoundColumn DataField="zxf" HeaderText="总学分" />
<asp:BoundColumn DataField="zgxf" HeaderText="最高学分" />
<asp:TemplateColumn HeaderText="打印"><ItemTemplate><asp:LinkButton id="lnkPrint" runat="server" CommandName="Delete">打印</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
