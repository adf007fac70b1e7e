<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.SearchYxKc" %>
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 课程:<asp:DropDownList id="drpkc" runat="server" />
