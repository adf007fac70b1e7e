<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_jlxxAction" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生处分登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" AutoPostBack="True" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>处分</td><td><asp:DropDownList id="dlistcf" runat="server" /></td><td>处分日期</td><td><igtxt:WebDateTimeEdit id="txtcfrq" runat="server" /></td></tr>
<tr><td>处分文号</td><td><asp:TextBox id="txtcfwh" runat="server" /><asp:DropDownList id="drowh" runat="server" AutoPostBack="True" /></td><td>奖惩系数</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
<tr><td>处分原因</td><td colspan="3"><asp:TextBox id="txtcfyy" runat="server" Width="400" /></td></tr>
<tr><td colspan="4"><asp:CheckBox id="zfbz" runat="server" Text="撤消处分" AutoPostBack="True" />
<asp:Panel id="pan" runat="server">撤消日期:<igtxt:WebDateTimeEdit id="txtcxrq" runat="server" /> 撤消文号:<asp:TextBox id="txtcxwh" runat="server" /><asp:DropDownList id="drowh1" runat="server" AutoPostBack="True" /></asp:Panel></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="student_cfxx.aspx">返回</asp:HyperLink>
</form>
</body></html>
