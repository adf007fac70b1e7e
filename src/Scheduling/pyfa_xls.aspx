<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyfa_xls" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>硕士培养方案</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年度:<asp:TextBox id="txtnd" runat="server" Columns="6" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:LinkButton id="Linkbutton3" runat="server">保存学分</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="zydm" AllowPaging="True" PageSize="14" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" />
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" />
<asp:BoundColumn DataField="jwzydm" HeaderText="教委专业代码" />
<asp:TemplateColumn HeaderText="学位课学分"><ItemTemplate><asp:TextBox id="xwxf" runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "xwxf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="总学分"><ItemTemplate><asp:TextBox id="zxf" runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "zxf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="最高学分"><ItemTemplate><asp:TextBox id="zgxf" runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "zgxf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="方案"><ItemTemplate><asp:LinkButton id="lnkFa" runat="server" CommandName="Delete">培养方案</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="课程"><ItemTemplate><asp:LinkButton id="lnkKc" runat="server" CommandName="edit">课程设置</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
