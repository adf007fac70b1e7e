<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyInfoBsMain" %>
<html><head><title>博士生导师科研信息</title></head>
<frameset rows="40,*" frameborder="0">
	<frame name="dskyTop" src="dskyTop.aspx" scrolling="no">
	<frameset cols="180,*">
		<frame name="dskyTree" src="main.aspx?dsbh=<%=Server.UrlEncode(SupervisorNo)%>">
		<frame name="dskyBody" src="dskyBody.aspx">
	</frameset>
</frameset>
</html>
