<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkjf_edit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>重点学科经费</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>重点学科</td><td><asp:DropDownList id="drpzdxk" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="drpzdxk" ErrorMessage="请选择重点学科">*</asp:RequiredFieldValidator></td></tr>
<tr><td>到位经费</td><td><asp:TextBox id="txtdwjf" runat="server" /></td></tr>
<tr><td>拨款日期</td><td><igtxt:WebDateTimeEdit id="txtbkrq" runat="server" /></td></tr>
<tr><td>经费来源</td><td><asp:TextBox id="txtjfly" runat="server" /></td></tr>
<tr><td>年度</td><td><asp:TextBox id="txtnd" runat="server" /></td></tr>
<tr><td>经办人</td><td><asp:TextBox id="txtjbr" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<div style="display:none">
<asp:TextBox id="txtywmc" runat="server" /><asp:TextBox id="txtxwxf" runat="server" /><asp:TextBox id="txtyjfx" runat="server" /><asp:TextBox id="txtgoUrlName1" runat="server" /><asp:TextBox id="txtgoUrlName2" runat="server" /><asp:TextBox id="txtgoUrlName3" runat="server" />
<asp:TextBox id="txtxkfzr" runat="server" /><asp:TextBox id="txtxm" runat="server" /><asp:TextBox id="txtxlxw" runat="server" /><asp:TextBox id="txtzc" runat="server" /><asp:TextBox id="txtemail" runat="server" /><asp:TextBox id="txtlxdh" runat="server" />
<asp:TextBox id="txtys" runat="server" /><asp:TextBox id="txtbd" runat="server" /><asp:TextBox id="txtfxfzr" runat="server" /><asp:TextBox id="txtxkzjz" runat="server" /><asp:TextBox id="txtsd" runat="server" />
</div>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" Visible="False" /> <asp:LinkButton id="linkPrv" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="zdxkjbxx_xkjf.aspx">返回</asp:HyperLink>
</form>
</body></html>
