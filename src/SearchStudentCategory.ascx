<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.SearchStudentCategory" %>
学生类别:<asp:DropDownList id="drpxslb" runat="server" />
