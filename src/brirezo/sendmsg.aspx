<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.brirezo.sendmsg" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>发送消息</title>
<script language="javascript">
// 选收信人: selmultemp 把编号写回 txtempid1、名称写回 txtempid1mc, 关窗后由 selemp 填入收信人
function selemp1(){if(window.event)window.event.preventDefault();var f=document.forms[0],w=window.open('../WebControl/selmultemp.aspx?type=txtempid1&selempid='+f.txtempid1.value,'selemp','width=700,height=500');
var t=setInterval(function(){if(w.closed){clearInterval(t);f.txtname1.value=f.txtempid1mc.value;f.selemp.click();}},500);}
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">发送</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="msglist.aspx">返回</asp:HyperLink>
<table>
<tr><td>标题</td><td><asp:TextBox id="Title" runat="server" Width="400" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="Title" ErrorMessage="标题不可为空" /></td></tr>
<tr><td>内容</td><td><asp:TextBox id="Content" runat="server" TextMode="MultiLine" Rows="8" Width="400" /></td></tr>
<tr><td>范围</td><td><asp:RadioButtonList id="ServiceTypeList" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">全体用户</asp:ListItem><asp:ListItem Value="2">指定用户</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>收信人</td><td><asp:TextBox id="Recipients" runat="server" Width="400" /><asp:Button id="SelectUserButton" runat="server" Text="选择" Enabled="False" CausesValidation="False" /></td></tr>
<tr style="display:none"><td>有效期</td><td><igtxt:WebDateTimeEdit id="DeadlineBox" runat="server" /></td></tr>
</table>
<div style="display:none"><asp:TextBox id="txtid" runat="server" /><asp:TextBox id="txtempid1" runat="server" /><asp:TextBox id="txtname1" runat="server" /><input name="txtempid1mc" type="hidden" /><asp:Button id="selemp" runat="server" CausesValidation="False" /></div>
</form>
</body></html>
