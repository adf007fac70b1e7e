<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.WebControl.SearchYxZy2" %>
院系:<asp:DropDownList id="drpyx" runat="server" /> 专业:<asp:DropDownList id="drpzy" runat="server" />
