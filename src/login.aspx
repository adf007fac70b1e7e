<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.login" %>
