<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.ProposalReviewQueryPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>开题报告查询修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="StudentIdFrom" runat="server" />至<asp:TextBox id="StudentIdTo" runat="server" />
申请日期:<asp:TextBox id="DateFrom" runat="server" />至<asp:TextBox id="DateTo" runat="server" />
<asp:RadioButtonList id="drostatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">题目未审核</asp:ListItem><asp:ListItem Value="1">题目已审核</asp:ListItem><asp:ListItem Value="2" Selected="True">开题通过</asp:ListItem></asp:RadioButtonList>
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="lwlx" HeaderText="论文类型" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:BoundColumn DataField="ktdd" HeaderText="开题地点" />
<asp:BoundColumn DataField="cxrs" HeaderText="出席" />
<asp:BoundColumn DataField="tgrs" HeaderText="通过" />
<asp:BoundColumn DataField="btgrs" HeaderText="不通过" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">修改</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
