<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.EditdbxxInfo" %>
<html><head><title>学生答辩论文信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">学生答辩论文信息</asp:Label><br>
<asp:TextBox id="StudentIdBox" runat="server" style="display:none" /><asp:TextBox id="txtid" runat="server" style="display:none" />
<asp:TextBox id="txtstatus" runat="server" style="display:none" /><asp:TextBox id="txtbydbtg" runat="server" style="display:none" /><asp:TextBox id="txtxwtltg" runat="server" style="display:none" />
论文题目:<asp:TextBox id="txttm" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txttm" ErrorMessage="请输入论文题目" Display="None" /><br>
论文类型:<asp:DropDownList id="drplx" runat="server" /><br>
主题词:<asp:TextBox id="txtztc" runat="server" /><br>
摘要:<asp:TextBox id="txtzy" runat="server" TextMode="MultiLine" /><br>
开始日期:<asp:TextBox id="ksrq" runat="server" /> 结束日期:<asp:TextBox id="jsrq" runat="server" /><br>
答辩日期:<asp:TextBox id="dbrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="dbrq" ErrorMessage="请输入答辩日期" Display="None" /> 答辩地点:<asp:TextBox id="txtdd" runat="server" /><br>
英文题目:<asp:TextBox id="txtywtm" runat="server" /><br>
英文主题词:<asp:TextBox id="txtywztc" runat="server" /><br>
英文摘要:<asp:TextBox id="txtywzy" runat="server" TextMode="MultiLine" /><br>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" />
</form>
</body></html>
