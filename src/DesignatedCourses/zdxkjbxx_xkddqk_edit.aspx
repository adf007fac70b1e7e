<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkddqk_edit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>重点学科学科队伍</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>出生年月</td><td><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" /></td></tr>
<tr><td>学历、学位</td><td><asp:TextBox id="txtxlxw" runat="server" /></td></tr>
<tr><td>重点学科</td><td><asp:DropDownList id="drpzdxk" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="drpzdxk" ErrorMessage="请选择重点学科">*</asp:RequiredFieldValidator></td></tr>
<tr><td>职称</td><td><asp:TextBox id="txtzc" runat="server" /></td></tr>
<tr><td>研究方向</td><td><asp:TextBox id="txtyjfx" runat="server" /></td></tr>
<tr><td>联系电话</td><td><asp:TextBox id="txtlxdh" runat="server" /></td></tr>
<tr><td>Email</td><td><asp:TextBox id="txtemail" runat="server" /></td></tr>
<tr><td>院士</td><td><asp:TextBox id="txtys" runat="server" /></td></tr>
<tr><td>博导</td><td><asp:TextBox id="txtbd" runat="server" /></td></tr>
<tr><td>硕导</td><td><asp:TextBox id="txtsd" runat="server" /></td></tr>
<tr><td>学科负责人</td><td><asp:TextBox id="txtxkfzr" runat="server" /></td></tr>
<tr><td>方向负责人</td><td><asp:TextBox id="txtfxfzr" runat="server" /></td></tr>
<tr><td>学科专家组</td><td><asp:TextBox id="txtxkzjz" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<div style="display:none">
<asp:TextBox id="txtywmc" runat="server" /><asp:TextBox id="txtxwxf" runat="server" /><asp:TextBox id="txtgoUrlName1" runat="server" /><asp:TextBox id="txtgoUrlName2" runat="server" /><asp:TextBox id="txtgoUrlName3" runat="server" />
<asp:TextBox id="txtxmpzh" runat="server" /><asp:TextBox id="txtxmmc" runat="server" /><asp:TextBox id="txtxmfzr" runat="server" /><asp:TextBox id="txtfzrszdw" runat="server" /><asp:TextBox id="txtqsn" runat="server" /><asp:DropDownList id="drpqsy" runat="server" /><asp:TextBox id="txtzzn" runat="server" /><asp:DropDownList id="drpzzy" runat="server" /><asp:TextBox id="txtxmzjf" runat="server" /><asp:DropDownList id="drpsfjt" runat="server" /><asp:TextBox id="txtjtn" runat="server" /><asp:DropDownList id="drpjty" runat="server" /><asp:TextBox id="txtxmdkqk" runat="server" /><asp:TextBox id="txtxmzcy" runat="server" />
</div>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" Visible="False" /> <asp:LinkButton id="linkPrv" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="zdxkjbxx_xkddqk.aspx">返回</asp:HyperLink>
</form>
</body></html>
