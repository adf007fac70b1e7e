<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.dcindex" %>
<html><head><title>调查问卷</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblsjmc" runat="server" /></h3>
参加人: <asp:Label id="lblksxm" runat="server" /><asp:TextBox id="txtdcid" runat="server" Visible="False" />
<asp:DataList id="dltm" runat="server">
<ItemTemplate>
<p><asp:Label id="lbltmxh" runat="server" />. <asp:Label id="lbltmnr" runat="server" /><asp:Label id="lbltmlx" runat="server" Visible="False" /><asp:Label id="lbltmid" runat="server" Visible="False" /></p>
<asp:RadioButtonList id="radlda" runat="server" Visible="False" />
<asp:CheckBoxList id="chklda" runat="server" Visible="False" />
<asp:Label id="lblfbjj" runat="server" Visible="False">其他意见:</asp:Label> <asp:TextBox id="txtda1" runat="server" Visible="False" />
</ItemTemplate>
</asp:DataList>
<asp:Label id="lblwarning" runat="server" ForeColor="Red" />
<asp:Button id="btnSumbit" runat="server" Text="提交" />
</form>
</body></html>
