<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.SearchYxDs" %>
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 导师:<asp:DropDownList id="drpds" runat="server" />
