<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.zcgl.xsxqzckz" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生学期注册控制</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学生分类</td><td><asp:DropDownList id="drpxsfl" runat="server" AutoPostBack="True"><asp:ListItem Value="10">学历研究生</asp:ListItem><asp:ListItem Value="20">专业学位研究生</asp:ListItem><asp:ListItem Value="30">同等学力</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>注册时间</td><td><igtxt:WebDateTimeEdit id="txtkszcsj" runat="server" /> 至 <igtxt:WebDateTimeEdit id="txtjszcsj" runat="server" /></td></tr>
<tr><td><asp:CheckBox id="Chkzcfwkz" runat="server" AutoPostBack="True" Text="限定注册 IP 范围" /></td><td><asp:TextBox id="TxtStartIP" runat="server" /> 至 <asp:TextBox id="TxtEndIP" runat="server" /></td></tr>
<tr><td>注册说明</td><td><asp:TextBox id="Txtzcsm" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>提示信息</td><td><asp:TextBox id="TxtTsxx" runat="server" /></td></tr>
<tr><td colspan="2"><asp:CheckBox id="Chkqfkz" runat="server" Text="欠费学生不得注册" /></td></tr>
</table>
<asp:LinkButton id="Save" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
