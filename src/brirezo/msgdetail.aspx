<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.brirezo.msgdetail" %>
<html><head><title>消息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>标题</td><td><asp:TextBox id="txtbt" runat="server" ReadOnly="True" Width="400" /></td></tr>
<tr><td>发送人</td><td><asp:TextBox id="txtfsrxm" runat="server" ReadOnly="True" /><asp:TextBox id="txtfsr" runat="server" style="display:none" /></td></tr>
<tr><td>内容</td><td><asp:TextBox id="txtnr" runat="server" ReadOnly="True" TextMode="MultiLine" Rows="6" Width="400" /></td></tr>
</table>
<table id="Table5" runat="server"><tr><td>回复
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="bt" HeaderText="标题" />
<asp:BoundColumn DataField="nr" HeaderText="内容" />
<asp:BoundColumn DataField="hfr" HeaderText="回复人" />
<asp:BoundColumn DataField="hfsj" HeaderText="回复时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="linkEdit" runat="server" CommandName="Update">修改</asp:LinkButton> <asp:LinkButton id="linkDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid></td></tr></table>
<table>
<tr><td>回复标题</td><td><asp:TextBox id="txthfbt" runat="server" Width="400" /></td></tr>
<tr><td>回复内容</td><td><asp:TextBox id="txthfnr" runat="server" TextMode="MultiLine" Rows="4" Width="400" /><asp:TextBox id="txthfid" runat="server" style="display:none" /></td></tr>
</table>
<asp:Button id="Button1" runat="server" Text="回复" /> <asp:Button id="Button2" runat="server" Text="关闭" />
</form>
</body></html>
