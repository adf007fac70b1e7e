<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.searchterm" %>
学期:<asp:DropDownList id="drpxq" runat="server" />
