<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.exportfile" %>
<html><head><title>下载</title></head><body><form id="Form1" runat="server"></form></body></html>
