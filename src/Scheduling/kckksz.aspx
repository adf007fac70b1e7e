<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kckksz" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>课程开课设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 课程编号或名称:<asp:TextBox id="txtkcbh" runat="server" />
<asp:RadioButtonList id="rdoState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="True">
<asp:ListItem Value="" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">开课</asp:ListItem><asp:ListItem Value="0">不开课</asp:ListItem>
</asp:RadioButtonList>
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="Linkbuttonfw" runat="server">按当前学期复位</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="kcbh" AllowPaging="True" PageSize="14" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcywmc" HeaderText="英文名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="总学时" />
<asp:BoundColumn DataField="kkjj" HeaderText="开课季节" />
<asp:BoundColumn DataField="pybj" HeaderText="开课" />
<asp:TemplateColumn HeaderText="设置"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
