<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyTree" %>
<html><head><title>导师科研信息</title></head>
<body><form id="Form1" runat="server">
<asp:HyperLink id="HyperLink1" runat="server" Target="dskyBody">基本情况</asp:HyperLink><br>
<asp:HyperLink id="HyperLink2" runat="server" Target="dskyBody">近三年科研情况汇总</asp:HyperLink><br>
<asp:HyperLink id="HyperLink3" runat="server" Target="dskyBody">主要学历与工作经历</asp:HyperLink><br>
<asp:HyperLink id="HyperLink4" runat="server" Target="dskyBody">发表论文情况</asp:HyperLink><br>
<asp:HyperLink id="HyperLink5" runat="server" Target="dskyBody">出版著作教材情况</asp:HyperLink><br>
<asp:HyperLink id="HyperLink6" runat="server" Target="dskyBody">成果获奖情况</asp:HyperLink><br>
<asp:HyperLink id="HyperLink7" runat="server" Target="dskyBody">主持指导工程情况</asp:HyperLink><br>
<asp:HyperLink id="HyperLink8" runat="server" Target="dskyBody">目前承担项目</asp:HyperLink><br>
<asp:HyperLink id="HyperLink9" runat="server" Target="dskyBody">主讲课程</asp:HyperLink><br>
<asp:HyperLink id="HyperLink10" runat="server" Target="dskyBody">协作人员</asp:HyperLink><br>
<asp:HyperLink id="Hyperlink11" runat="server" Target="dskyBody">导师简历</asp:HyperLink>
</form></body></html>
