<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.MasterReviewPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>优秀硕士学位论文审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
年级:<asp:TextBox id="txtnj" runat="server" /> 学号:<asp:TextBox id="txtxh" runat="server" />
<asp:RadioButton id="rdowgg" runat="server" GroupName="gg" Text="未审核" AutoPostBack="True" />
<asp:RadioButton id="rdogg" runat="server" GroupName="gg" Text="已审核" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="yjfx" HeaderText="研究方向" />
<asp:BoundColumn DataField="xwjb" HeaderText="学位级别" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">审核通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
