<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.SearchYx" %>
院系:<asp:DropDownList id="drpyx" runat="server" />
