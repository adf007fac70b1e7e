<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xggl.xsstglInfo" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生社团</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>社团名称</td><td><asp:TextBox id="txtstmc" runat="server" /></td><td>社团类型</td><td><asp:TextBox id="txtstlx" runat="server" /></td></tr>
<tr><td>负责人姓名</td><td><asp:TextBox id="txtfzrxm" runat="server" /></td><td>联系方式</td><td><asp:TextBox id="txtlxfs" runat="server" /></td></tr>
<tr><td>挂靠院系部门</td><td><asp:TextBox id="txtgkyxbm" runat="server" /></td><td>联系人姓名</td><td><asp:TextBox id="txtlxrxm" runat="server" /></td></tr>
<tr><td>联系电话</td><td><asp:TextBox id="txtlxdh" runat="server" /></td><td>成立时间</td><td><igtxt:WebDateTimeEdit id="txtclsj" runat="server" /></td></tr>
<tr><td>指导教师</td><td><asp:TextBox id="txtzdjs" runat="server" /></td><td>会员人数</td><td><asp:TextBox id="txthyrs" runat="server" /></td></tr>
<tr><td>会费金额</td><td><asp:TextBox id="txthfje" runat="server" /></td><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="xsstgl.aspx">返回</asp:HyperLink>
</form>
</body></html>
