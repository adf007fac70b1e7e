<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.topbanner" %>
