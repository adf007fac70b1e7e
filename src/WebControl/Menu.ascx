<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.WebControl.Menu_c" %>

