<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.DoctoralPlanPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>学历博士培养方案</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年度:<asp:TextBox id="YearTextBox" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="Linkbutton3" runat="server">保存学分</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" />
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" />
<asp:BoundColumn DataField="jwzydm" HeaderText="教委专业代码" />
<asp:TemplateColumn HeaderText="学位课学分"><ItemTemplate><asp:TextBox id="xwxf" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xwxf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="总学分"><ItemTemplate><asp:TextBox id="zxf" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zxf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="最高学分"><ItemTemplate><asp:TextBox id="zgxf" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zgxf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">课程设置</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">方案内容</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
