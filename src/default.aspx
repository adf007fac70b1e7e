<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis._default" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>研究生管理系统</title></head>
<frameset rows="60,28,*,24" frameborder="0" border="0">
	<frame name="topbanner" src="topbanner.aspx" scrolling="no" noresize>
	<frame name="topmenu" src="topmenu.aspx" scrolling="no" noresize>
	<frameset cols="190,*">
		<frame id="MenuFrame" name="leftmenu" src="leftmenu.aspx" runat="server" />
		<frame name="main" src="index.aspx">
	</frameset>
	<frame name="footer" src="footer.aspx" scrolling="no" noresize>
</frameset>
</html>
