<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dsjf_talraro" %>
<html><head><title>导师经费年度标准</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师经费年度标准</b><br>
年度:<asp:DropDownList id="drpnd" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<table>
<tr><td>一年级硕士经费</td><td><asp:TextBox id="ssyjf" runat="server" /></td><td>说明</td><td><asp:TextBox id="ssysm" runat="server" /></td></tr>
<tr><td>二年级硕士经费</td><td><asp:TextBox id="ssejf" runat="server" /></td><td>说明</td><td><asp:TextBox id="ssesm" runat="server" /></td></tr>
<tr><td>一年级博士经费</td><td><asp:TextBox id="bsyjf" runat="server" /></td><td>说明</td><td><asp:TextBox id="bsysm" runat="server" /></td></tr>
<tr><td>二年级博士经费</td><td><asp:TextBox id="bsejf" runat="server" /></td><td>说明</td><td><asp:TextBox id="bsesm" runat="server" /></td></tr>
<tr><td>三年级博士经费</td><td><asp:TextBox id="bssjf" runat="server" /></td><td>说明</td><td><asp:TextBox id="bsssm" runat="server" /></td></tr>
</table>
<asp:LinkButton id="Linkbutton6" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="Hyperlink1" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form></body></html>
