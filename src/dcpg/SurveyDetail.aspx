<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.SurveyDetail" %>
<html><head><title>调查结果</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lbltitle" runat="server" /></h3>
<asp:DataList id="SurveyItems" runat="server">
<ItemTemplate>
<p><%# DataBinder.Eval(Container.DataItem, "dctmnr") %> (参加 <%# DataBinder.Eval(Container.DataItem, "rs") %> 人, <%# DataBinder.Eval(Container.DataItem, "ps") %> 人次)</p>
<asp:DataList id="dl2" runat="server">
<ItemTemplate><asp:Image id="img1" runat="server" /> <%# DataBinder.Eval(Container.DataItem, "dctmda") %>: <%# DataBinder.Eval(Container.DataItem, "ps") %> 票 <asp:Image id="imgbfb" runat="server" Height="10" /> <%# DataBinder.Eval(Container.DataItem, "bfb") %>%</ItemTemplate>
</asp:DataList>
<asp:DataList id="dl3" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:Image id="Image1" runat="server" Width="10" /></ItemTemplate>
</asp:DataList>
<table id="tblqtyj" runat="server"><tr><td>其他意见</td></tr></table>
<asp:DataList id="dl4" runat="server">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dczxda") %></ItemTemplate>
</asp:DataList>
</ItemTemplate>
</asp:DataList>
</form>
</body></html>
