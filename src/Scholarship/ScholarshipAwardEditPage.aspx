<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.ScholarshipAwardEditPage" %>
<html><head><title>奖学金申报</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" AutoPostBack="True" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>院系</td><td><asp:Label id="lblyx" runat="server" /><asp:Label id="lblyx1" runat="server" style="display:none" /></td><td>专业</td><td><asp:Label id="lblzy" runat="server" /><asp:Label id="lblzy1" runat="server" style="display:none" /> 年级 <asp:Label id="lblnj" runat="server" /></td></tr>
<tr><td>分配年度</td><td><asp:TextBox id="txtfpnd" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtfpnd" ErrorMessage="分配年度不可为空" Display="None" /></td><td>奖学金类别</td><td><asp:DropDownList id="drojxjlb" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>工作年限</td><td><asp:TextBox id="txtgznx" runat="server" /></td><td>金额</td><td><asp:TextBox id="txtjxjje" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="ScholarshipAwardListPage.aspx">返回</asp:HyperLink>
</form>
</body></html>
