<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.PersonalSummaryPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<html><head><title>近五年科研情况汇总</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<b>近五年科研情况汇总</b>
<table border="1">
<tr><td>获国家级奖</td><td><asp:TextBox id="txtHGJJJ" runat="server" /></td></tr>
<tr><td>获部省级奖</td><td><asp:TextBox id="HbsjjBox" runat="server" /></td></tr>
<tr><td>发表论文</td><td><asp:TextBox id="txtFBLW" runat="server" /></td></tr>
<tr><td>SCI/EI收录数量</td><td><asp:TextBox id="txtSDJSSL" runat="server" /></td></tr>
<tr><td>出版著作</td><td><asp:TextBox id="txtCBZZ" runat="server" /></td></tr>
<tr><td>出版教材</td><td><asp:TextBox id="txtCBJC" runat="server" /></td></tr>
<tr><td>鉴定/结题项目</td><td><asp:TextBox id="txtJJXM" runat="server" /></td></tr>
<tr><td>完成国家级项目</td><td><asp:TextBox id="txtWCGJXM" runat="server" /></td></tr>
<tr><td>完成省部级项目</td><td><asp:TextBox id="txtWCSBXM" runat="server" /></td></tr>
<tr><td>完成其他项目</td><td><asp:TextBox id="txtQTXM" runat="server" /></td></tr>
<tr><td>承担国家重点项目</td><td><asp:TextBox id="txtCDGJJJXM" runat="server" /></td></tr>
<tr><td>承担国家级项目</td><td><asp:TextBox id="txtCDGJXM" runat="server" /></td></tr>
<tr><td>承担省部级项目</td><td><asp:TextBox id="txtCDSBXM" runat="server" /></td></tr>
<tr><td>承担其他项目</td><td><asp:TextBox id="txtCDQTXM" runat="server" /></td></tr>
<tr><td>经费到款(万元)</td><td><asp:TextBox id="txtJFDK" runat="server" /></td></tr>
<tr><td>现有经费(万元)</td><td><asp:TextBox id="txtXYJF" runat="server" /></td></tr>
<tr><td>培养硕士</td><td><asp:TextBox id="txtPYSS" runat="server" /></td></tr>
<tr><td>协助培养博士</td><td><asp:TextBox id="txtXZPYBS" runat="server" /></td></tr>
<tr><td>协助博导单位</td><td><asp:TextBox id="txtXZBRDW" runat="server" /></td></tr>
<tr><td>协助博导单位的工作</td><td><asp:TextBox id="txtXZBRDWGZ" runat="server" /></td></tr>
<tr><td>协助博导单位的职责</td><td><asp:TextBox id="txtXZBRDWZZ" runat="server" /></td></tr>
</table>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存退出" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
