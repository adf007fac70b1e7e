<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.MainPage" %>
<html><head><title>博士生导师科研信息</title></head>
<body><% string id = Server.UrlEncode(Request.QueryString["dsbh"]); %>
<a href="dskyInfoBs1.aspx?id=<%=id%>" target="dskyBody">基本情况</a><br>
<a href="dskyInfoBs2.aspx?id=<%=id%>" target="dskyBody">主要学历与工作经历</a><br>
<a href="dskyInfoBs3.aspx?id=<%=id%>" target="dskyBody">主要研究方向</a><br>
<a href="dskyInfoBs4.aspx?id=<%=id%>" target="dskyBody">近五年科研情况汇总</a><br>
<a href="dskyInfoBs5.aspx?id=<%=id%>" target="dskyBody">代表性论文与成果</a><br>
<a href="dskyInfoBs6.aspx?id=<%=id%>" target="dskyBody">发表论文情况</a><br>
<a href="dskyInfoBs7.aspx?id=<%=id%>" target="dskyBody">出版著作教材情况</a><br>
<a href="dskyInfoBs8.aspx?id=<%=id%>" target="dskyBody">成果获奖情况</a><br>
<a href="dskyInfoBs9.aspx?id=<%=id%>" target="dskyBody">主持指导工程情况</a><br>
<a href="dskyInfoBs10.aspx?id=<%=id%>" target="dskyBody">目前承担项目</a><br>
<a href="dskyInfoBs11.aspx?id=<%=id%>" target="dskyBody">近三年招收硕士生情况</a><br>
<a href="dskyInfoBs12.aspx?id=<%=id%>" target="dskyBody">协助指导博士生情况</a><br>
<a href="dskyInfoBs13.aspx?id=<%=id%>" target="dskyBody">主讲课程</a><br>
<a href="dskyInfoBs14.aspx?id=<%=id%>" target="dskyBody">协作人员</a><br>
</body></html>
