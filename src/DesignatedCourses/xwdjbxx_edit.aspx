<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.xwdjbxx_edit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学位点基本信息修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>专业</td><td><asp:DropDownList id="drpzy" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="drpzy" ErrorMessage="请选择专业">*</asp:RequiredFieldValidator></td></tr>
<tr><td>学科门类</td><td><asp:DropDownList id="drpxkml" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>一级学科</td><td><asp:DropDownList id="drpyjxk" runat="server" AutoPostBack="True" /> <asp:TextBox id="txtyjxkdm" runat="server" /></td></tr>
<tr><td>类别</td><td><asp:DropDownList id="drplb" runat="server" /></td></tr>
<tr><td>批准时间</td><td><igtxt:WebDateTimeEdit id="txtpzsj" runat="server" /></td></tr>
<tr><td>研究方向</td><td><asp:TextBox id="txtyjfx" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>学位点简介</td><td><asp:TextBox id="txtxwdjj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>隶属院(系)</td><td><asp:DropDownList id="drpyx" runat="server" /></td></tr>
<tr><td>联系人</td><td><asp:TextBox id="txtlxr" runat="server" /></td></tr>
<tr><td>联系电话</td><td><asp:TextBox id="txtlxdh" runat="server" /></td></tr>
<tr><td>Email</td><td><asp:TextBox id="txtemail" runat="server" /></td></tr>
<tr><td>学位点带头人</td><td><asp:TextBox id="txtdtrxm" runat="server" /></td></tr>
<tr><td>评估情况</td><td><asp:TextBox id="txtpgqk" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<div style="display:none">
<asp:TextBox id="txtywmc" runat="server" /><asp:TextBox id="txtxwxf" runat="server" /><asp:TextBox id="txtgoUrlName1" runat="server" /><asp:TextBox id="txtgoUrlName2" runat="server" /><asp:TextBox id="txtgoUrlName3" runat="server" />
<asp:TextBox id="txtxkfzr" runat="server" /><asp:TextBox id="txtxm" runat="server" /><asp:TextBox id="txtxlxw" runat="server" /><asp:TextBox id="txtzc" runat="server" /><asp:TextBox id="txtys" runat="server" /><asp:TextBox id="txtbd" runat="server" />
<asp:TextBox id="txtfxfzr" runat="server" /><asp:TextBox id="txtxkzjz" runat="server" /><igtxt:WebDateTimeEdit id="txtbkrq" runat="server" /><asp:TextBox id="txtjfly" runat="server" /><asp:TextBox id="txtnd" runat="server" /><asp:TextBox id="txtjbr" runat="server" />
<asp:DropDownList id="drpzdxk" runat="server" /><asp:TextBox id="txtdwjf" runat="server" /><asp:TextBox id="txtsd" runat="server" />
</div>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" Visible="False" /> <asp:LinkButton id="linkPrv" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="DegreePointInfoPage.aspx">返回</asp:HyperLink>
</form>
</body></html>
