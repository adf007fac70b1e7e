<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DegreeCommitteeAdd" %>
<html><head><title>学位评定委员会</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>编号</td><td><asp:TextBox id="txtBH" runat="server" /></td><td>名称</td><td><asp:TextBox id="txtMC" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtMC" ErrorMessage="请输入名称" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>主席</td><td><asp:TextBox id="txtZX" runat="server" /></td><td>副主席</td><td><asp:TextBox id="txtZX1" runat="server" /><asp:TextBox id="txtZX2" runat="server" /><asp:TextBox id="txtZX3" runat="server" /></td></tr>
<tr><td>秘书</td><td><asp:TextBox id="txtMS" runat="server" /> 电话<asp:TextBox id="txtDH1" runat="server" /></td><td>秘书</td><td><asp:TextBox id="txtMS2" runat="server" /> 电话<asp:TextBox id="txtDH2" runat="server" /></td></tr>
<tr><td>起始年份</td><td><asp:TextBox id="txtqsnf" runat="server" /></td><td>截止年份</td><td><asp:TextBox id="txtjznf" runat="server" /></td></tr>
<tr><td>总人数</td><td><asp:TextBox id="txtzrs" runat="server" /></td><td><asp:Label id="enabledLabel" runat="server" Visible="False">启用</asp:Label></td><td><asp:CheckBox id="enabledCheckBox" runat="server" Visible="False" /></td></tr>
<tr><td>组成人员</td><td colspan="3"><asp:TextBox id="txtZCRY" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtBZ" runat="server" /></td></tr>
</table>
院系:<asp:ListBox id="listYx" runat="server" Rows="8" />
<asp:Button id="Button1" runat="server" Text="添加&gt;&gt;" CausesValidation="False" /> <asp:Button id="cmdDel" runat="server" Text="&lt;&lt;移除" CausesValidation="False" />
<asp:ListBox id="listYx1" runat="server" Rows="8" />
<br /><asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="DegreeCommitteeInfo.aspx">返回</asp:HyperLink>
</form>
</body></html>
