<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.SearchNj" %>
年级:<asp:DropDownList id="drpnj" runat="server" />
