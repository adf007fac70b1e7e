<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.ScholarshipEditPage" %>
<html><head><title>专项奖学金登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" AutoPostBack="True" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>院系</td><td><asp:TextBox id="txtyxmc" runat="server" ReadOnly="True" /></td><td>专业</td><td><asp:TextBox id="txtzymc" runat="server" ReadOnly="True" /></td></tr>
<tr><td>获奖名称</td><td><asp:TextBox id="txtjlmc" runat="server" /></td><td>获奖等级</td><td><asp:TextBox id="txtjldj" runat="server" /></td></tr>
<tr><td>获奖金额</td><td><asp:TextBox id="txtjlje" runat="server" /></td><td>获奖时间</td><td><asp:TextBox id="txtjlsj" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="ScholarshipListPage.aspx">返回</asp:HyperLink>
</form>
</body></html>
