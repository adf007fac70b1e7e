<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.WebControl.PageTitle" %>
<h3><%=_title%></h3>
