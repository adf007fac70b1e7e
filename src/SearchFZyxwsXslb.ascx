<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.SearchFZyxwsXslb" %>
学生类别:<asp:DropDownList id="drpxslb" runat="server" />
