<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.xwdjbxx_xstdqk_edit" %>
<html><head><title>学位点学术团队情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>学位点</td><td><asp:DropDownList id="drpxwd" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="drpxwd" ErrorMessage="请选择学位点">*</asp:RequiredFieldValidator></td></tr>
<tr><td>研究方向</td><td><asp:TextBox id="txtyjfx" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>出生年月</td><td><asp:TextBox id="txtcsny" runat="server" /></td></tr>
<tr><td>所在学院</td><td><asp:DropDownList id="drpszxy" runat="server" /></td></tr>
<tr><td>职称</td><td><asp:TextBox id="txtzc" runat="server" /></td></tr>
<tr><td>学历</td><td><asp:TextBox id="txtxl" runat="server" /></td></tr>
<tr><td>学位</td><td><asp:TextBox id="txtxw" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="xwdjbxx_xstdqk.aspx">返回</asp:HyperLink>
</form>
</body></html>
