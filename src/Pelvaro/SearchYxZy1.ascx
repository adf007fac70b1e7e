<%@ Control Language="C#" AutoEventWireup="false" Inherits="Pelvaro.SearchYxZy1" %>
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 专业:<asp:DropDownList id="drpzy" runat="server" />
