<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ThesisReviewPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学历生答辩申请审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
<asp:RadioButtonList id="drostatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">待审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
<asp:LinkButton id="SearchButton" runat="server">查询</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh" AllowPaging="True" PageSize="5">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="lwlx" HeaderText="论文类型" />
<asp:BoundColumn DataField="lwxtly" HeaderText="选题来源" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="ywlwtm" HeaderText="英文题目" />
<asp:BoundColumn DataField="dbdd" HeaderText="答辩地点" />
<asp:BoundColumn DataField="lwdbrq" HeaderText="答辩日期" />
<asp:BoundColumn DataField="lwksrq" HeaderText="开始日期" />
<asp:BoundColumn DataField="lwjsrq" HeaderText="结束日期" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="退回"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">退回</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
