<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.brirezo.msglist" %>
<html><head><title>站内短消息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DropDownList id="drpsearch" runat="server"><asp:ListItem Value="0">全部消息</asp:ListItem><asp:ListItem Value="1">收到的消息</asp:ListItem><asp:ListItem Value="2">发出的消息</asp:ListItem></asp:DropDownList> <input id="cmdQuery" type="image" runat="server" alt="查询" />
<asp:LinkButton id="cmdAdd" runat="server">发送消息</asp:LinkButton><asp:LinkButton id="cmdRefresh" runat="server" Visible="False" /><asp:LinkButton id="lnkToExcel" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" DataKeyField="id">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn DataTextField="bt" HeaderText="标题" DataNavigateUrlField="id" DataNavigateUrlFormatString="msgdetail.aspx?id={0}" Target="_blank" />
<asp:BoundColumn DataField="fsr" HeaderText="发送人" />
<asp:BoundColumn DataField="fssj" HeaderText="发送时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
<asp:TemplateColumn HeaderText="范围"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fw").ToString() == "1" ? "全体用户" : "指定用户" %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="回复数" />
<asp:HyperLinkColumn Text="修改" HeaderText="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="sendmsg.aspx?id={0}" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="linkDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
