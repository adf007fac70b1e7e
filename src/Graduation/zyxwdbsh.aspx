<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ProfessionalDegreeDefenseReview" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>专业学位答辩申请审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="drpxslb" runat="server" /> <uc1:SearchYxZy1 id="SearchYxZy1" runat="server" />
<asp:RadioButtonList id="drostatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">待审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
<asp:LinkButton id="LinkButton1" runat="server">查询</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh" AllowPaging="True" PageSize="5">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="lwksrq" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="lwjsrq" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="lwdbrq" HeaderText="答辩日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dbdd" HeaderText="答辩地点" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="lnkPass" runat="server" CommandName="Update">通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="取消"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">取消</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
