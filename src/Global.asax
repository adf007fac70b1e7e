<%@ Application Inherits="Gmis.Global" Language="C#" %>
