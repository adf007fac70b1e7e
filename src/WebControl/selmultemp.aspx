<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.WebControl.selmultemp" %>
<html><head><title>选择收信人</title>
<script language="javascript">
function retEmp(){var f=opener?opener.document.forms[0]:null,t=document.Form1.txttype.value;
if(f&&f[t])f[t].value=document.Form1.txtempid.value;if(f&&f[t+'mc'])f[t+'mc'].value=document.Form1.txtname.value;window.close();}
</script></head>
<body><form id="Form1" runat="server">
<asp:Label id="lblType" runat="server">收信人:</asp:Label>
<asp:RadioButtonList id="rdoly" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0" Selected="True">教职工</asp:ListItem><asp:ListItem Value="1">学生</asp:ListItem></asp:RadioButtonList><br>
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" />
<asp:Label id="lblnj" runat="server">年级:</asp:Label><asp:DropDownList id="drpnj" runat="server" AutoPostBack="True" />
<asp:Label id="lblzy" runat="server">专业:</asp:Label><asp:DropDownList id="drpzy" runat="server" AutoPostBack="True" />
<asp:Label id="lblxh" runat="server">学号:</asp:Label><asp:TextBox id="txtxh" runat="server" /><asp:LinkButton id="cmdSeachEmp" runat="server">查找</asp:LinkButton>
<table><tr><td><asp:Label id="Label3" runat="server">可选:</asp:Label><br><asp:ListBox id="lstEmp" runat="server" SelectionMode="Multiple" Rows="15" /></td>
<td><asp:Button id="cmdAdd" runat="server" Text=" > " /><br><asp:Button id="cmdAddAll" runat="server" Text=">>" /><br>
<asp:Button id="cmdDel" runat="server" Text=" < " /><br><asp:Button id="cmdDelAll" runat="server" Text="<<" /></td>
<td><asp:Label id="Label5" runat="server">已选:</asp:Label><br><asp:ListBox id="lstSelEmp" runat="server" Rows="15" /></td></tr></table>
<asp:Label id="Label6" runat="server">已选名称:</asp:Label><asp:TextBox id="txtname" runat="server" ReadOnly="True" Width="400" />
<asp:ImageButton id="cmdOK" runat="server" AlternateText="确定" OnClientClick="retEmp();return false;" />
<img id="IMG1" runat="server" alt="" src="" visible="false" /> <asp:ImageButton id="cmdCancel" runat="server" AlternateText="关闭" />
<div style="display:none"><asp:Label id="Label8" runat="server" /><asp:TextBox id="txtempid" runat="server" /><asp:TextBox id="txttype" runat="server" />
<asp:TextBox id="txtclick" runat="server" /><asp:TextBox id="txtlb" runat="server" /><asp:Label id="lblSelEmpID" runat="server" />
<asp:Label id="lblMsgSerID" runat="server" /><asp:Label id="lblReurl" runat="server" /></div>
</form></body></html>
