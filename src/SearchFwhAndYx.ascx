<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.SearchFwhAndYx" %>
分委会:<asp:DropDownList id="drpfwh" runat="server" AutoPostBack="True" /> 院系:<asp:DropDownList id="drpyx" runat="server" />
