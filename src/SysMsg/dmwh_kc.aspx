<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.CourseList" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>课程库管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 课程编号:<asp:TextBox id="txtkcbh" runat="server" Columns="10" /> 课程名称:<asp:TextBox id="txtkcmc" runat="server" Columns="12" />
是否开课:<asp:DropDownList id="OpenStatusDropDown" runat="server"><asp:ListItem Value="">--全部--</asp:ListItem><asp:ListItem Value="1">开课</asp:ListItem><asp:ListItem Value="0">不开课</asp:ListItem><asp:ListItem Value="2">永不开课</asp:ListItem></asp:DropDownList>
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="kcbh">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:HyperLinkColumn DataTextField="kcmc" HeaderText="课程名称" DataNavigateUrlField="kcbh" DataNavigateUrlFormatString="dmwh_kcedit.aspx?id={0}" />
<asp:BoundColumn DataField="kclb" HeaderText="课程类别" />
<asp:BoundColumn DataField="kcywmc" HeaderText="英文名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="总学时" />
<asp:BoundColumn DataField="kkjj" HeaderText="开课季节" />
<asp:BoundColumn DataField="pybj" HeaderText="是否开课" />
<asp:BoundColumn DataField="jsxm" HeaderText="任课教师" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Update">逐条修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
