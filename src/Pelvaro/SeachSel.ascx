<%@ Control Language="C#" AutoEventWireup="false" Inherits="Pelvaro.SeachSel" %>
<asp:Label id="Label3" runat="server">条件:</asp:Label><asp:DropDownList id="drpField" runat="server" AutoPostBack="True" />
<asp:DropDownList id="drpCode" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem><asp:ListItem Value="&gt;=">大于等于</asp:ListItem><asp:ListItem Value="&lt;=">小于等于</asp:ListItem></asp:DropDownList>
<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="like">包含</asp:ListItem><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="&lt;&gt;">不等于</asp:ListItem></asp:DropDownList>
<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="&lt;&gt;">不等于</asp:ListItem></asp:DropDownList>
<asp:DropDownList id="drpValue" runat="server" /><asp:TextBox id="txtValue" runat="server" Width="100" />
<table id="tblDate" runat="server"><tr><td><asp:Label id="Label1" runat="server">从</asp:Label><asp:TextBox id="txtFDate" runat="server" Width="80" /></td><td><asp:Label id="Label2" runat="server">到</asp:Label><asp:TextBox id="txtTDate" runat="server" Width="80" /></td></tr></table>
