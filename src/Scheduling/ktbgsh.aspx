<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ProposalReviewPage2" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>论文题目审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="StudentIdFromBox" runat="server" />至<asp:TextBox id="StudentIdToBox" runat="server" />
<asp:RadioButtonList id="drostatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:CheckBox id="OpenTopicCheckBox" runat="server" AutoPostBack="True" Text="审核通过即开题" /> <asp:LinkButton id="ApproveAllButton" runat="server">全部通过</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="tmly" HeaderText="题目来源" />
<asp:BoundColumn DataField="lwlx" HeaderText="论文类型" />
<asp:BoundColumn DataField="ywht" HeaderText="合同" />
<asp:BoundColumn DataField="jfs" HeaderText="经费" />
<asp:BoundColumn DataField="lwksny" HeaderText="开始年月" />
<asp:BoundColumn DataField="lwjzny" HeaderText="截止年月" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:BoundColumn DataField="ktdd" HeaderText="开题地点" />
<asp:BoundColumn DataField="cxrs" HeaderText="出席" />
<asp:BoundColumn DataField="tgrs" HeaderText="通过" />
<asp:BoundColumn DataField="btgrs" HeaderText="不通过" />
<asp:TemplateColumn HeaderText="论文题目审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton3" runat="server" CommandName="Delete">打回</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
