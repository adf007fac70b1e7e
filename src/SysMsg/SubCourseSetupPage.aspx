<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.SubCourseSetupPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>子课程设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
主课程编号:<asp:TextBox id="txtzkcbh" runat="server" AutoPostBack="True" Columns="10" /><asp:Label id="lblzkcmc" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /><br>
子课程编号:<asp:TextBox id="txtkcbh" runat="server" AutoPostBack="True" Columns="10" /><asp:Label id="lblkcmc" runat="server" />
成绩权重(%):<asp:TextBox id="txtcjqz" runat="server" Columns="5" /> <asp:Button id="btnadd" runat="server" Text="设置" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="主课程编号" />
<asp:BoundColumn DataField="zkcmc" HeaderText="主课程名称" />
<asp:BoundColumn DataField="zkkcbh" HeaderText="子课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="子课程名称" />
<asp:BoundColumn DataField="szcjbl" HeaderText="成绩比例" DataFormatString="{0:P0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
