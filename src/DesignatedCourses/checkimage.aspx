<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.checkimage" %>
