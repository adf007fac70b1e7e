<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyfa_intopyfa" %>
<html>
<head><title>培养方案调入</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>调出学生类别</td><td><asp:DropDownList id="StudentCategoryList" runat="server" AutoPostBack="True">
<asp:ListItem Value="10">硕士</asp:ListItem><asp:ListItem Value="11">博士</asp:ListItem><asp:ListItem Value="sbld">硕博连读</asp:ListItem>
<asp:ListItem Value="20">专业学位</asp:ListItem><asp:ListItem Value="30">同等学力硕士</asp:ListItem><asp:ListItem Value="31">同等学力博士</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>调出年度</td><td><asp:DropDownList id="drond" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="DepartmentDropDown" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>专业</td><td><asp:DropDownList id="MajorDropDown" runat="server" /></td></tr>
<tr><td>调入学生类别</td><td><asp:DropDownList id="StudentCategoryMirror" runat="server">
<asp:ListItem Value="10">硕士</asp:ListItem><asp:ListItem Value="11">博士</asp:ListItem><asp:ListItem Value="sbld">硕博连读</asp:ListItem>
<asp:ListItem Value="20">专业学位</asp:ListItem><asp:ListItem Value="30">同等学力硕士</asp:ListItem><asp:ListItem Value="31">同等学力博士</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>调入年度</td><td><asp:TextBox id="YearTextBox" runat="server" Columns="6" /></td></tr>
</table>
<asp:ImageButton id="btnSearch" runat="server" AlternateText="调入" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body>
</html>
