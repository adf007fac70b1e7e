<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.GroupManagement.xsdtxxlrlist" %>
<html><head><title>学生党团信息录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblRightID" runat="server" Visible="False" />
党支部 <asp:DropDownList id="drpdzb" runat="server" /> 年级 <asp:DropDownList id="drpnj" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList> 学号 <asp:TextBox id="txtxh" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">录入</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="zzmm" HeaderText="政治面貌" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
