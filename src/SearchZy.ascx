<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.SearchZy" %>
专业:<asp:DropDownList id="drpzy" runat="server" />
