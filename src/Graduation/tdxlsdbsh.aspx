<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.tdxlsdbsh" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>同等学力答辩申请审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="drpxslb" runat="server" /> <uc1:SearchYxZy id="SearchYxZy1" runat="server" />
<asp:RadioButtonList id="drostatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">待审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
<asp:LinkButton id="btncx" runat="server">查询</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh" AllowPaging="True" PageSize="5">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="lwmc" HeaderText="论文名称" />
<asp:BoundColumn DataField="kwm" HeaderText="刊物名" />
<asp:BoundColumn DataField="kwjh" HeaderText="卷号" />
<asp:BoundColumn DataField="fbnh" HeaderText="年号" />
<asp:BoundColumn DataField="fbqh" HeaderText="期号" />
<asp:BoundColumn DataField="zzpm" HeaderText="作者排名" />
<asp:BoundColumn DataField="ksys" HeaderText="起页" />
<asp:BoundColumn DataField="jsys" HeaderText="止页" />
<asp:BoundColumn DataField="fblb" HeaderText="发表类别" />
<asp:BoundColumn DataField="slqk" HeaderText="收录情况" />
<asp:BoundColumn DataField="fbqk" HeaderText="发表情况" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="取消" Visible="False"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">取消</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
