<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kclbtj_mc" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>课程类别课程</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程类别:<asp:Label id="lblkclb" runat="server" /> <asp:Label id="lblkclbmc" runat="server" />
<span style="display:none"><uc1:SearchYx id="SearchYx1" runat="server" /> 课程编号:<asp:TextBox id="txtkcbh" runat="server" /> 课程名称:<asp:TextBox id="txtkcmc" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /> <asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton></span>
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="kclbtj.aspx">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowCustomPaging="False" PageSize="15" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcywmc" HeaderText="英文名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="总学时" />
<asp:BoundColumn DataField="syzxs" HeaderText="实验学时" />
<asp:BoundColumn DataField="kkjj" HeaderText="开课季节" />
<asp:BoundColumn DataField="pybj" HeaderText="开课" />
<asp:BoundColumn DataField="jsxm" HeaderText="任课教师" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
