<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyInfoMain" %>
<html><head><title>硕士生导师科研信息</title></head>
<frameset rows="40,*" frameborder="0">
	<frame name="dskyTop" src="dskyTop.aspx" scrolling="no">
	<frameset cols="180,*">
		<frame name="dskyTree" src="dskyTree.aspx?dsbh=<%=Server.UrlEncode(SupervisorNo)%>">
		<frame name="dskyBody" src="dskyBody.aspx">
	</frameset>
</frameset>
</html>
