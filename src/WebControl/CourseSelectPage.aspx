<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.WebControl.CourseSelectPage" %>
<html><head><title>选择课程/教师/用户</title>
<script language="javascript">
function retEmp(){var f=opener?opener.document.forms[0]:null,t=document.Form1.txttype.value;
if(f&&f[t])f[t].value=document.Form1.txtempid.value;if(f&&f[t+'mc'])f[t+'mc'].value=document.Form1.txtname.value;window.close();}
</script></head>
<body><form id="Form1" runat="server">
<asp:RadioButtonList id="rdoly" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
<asp:ListItem Value="0" Selected="True">课程</asp:ListItem><asp:ListItem Value="1">教师</asp:ListItem><asp:ListItem Value="2">用户组</asp:ListItem></asp:RadioButtonList>
<asp:Label id="lblyx" runat="server">院系:</asp:Label><asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" />
<asp:Label id="lblzb" runat="server">用户组:</asp:Label><asp:DropDownList id="drpzb" runat="server" />
<asp:Label id="Label8" runat="server">开课季节:</asp:Label><asp:RadioButtonList id="Radiobuttonlist1" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0">春季</asp:ListItem><asp:ListItem Value="1">秋季</asp:ListItem><asp:ListItem Value="2">春秋季</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList id="Dropdownlist1" runat="server" Visible="False" />
<table><tr><td><asp:Label id="Label3" runat="server">可选:</asp:Label><br><asp:ListBox id="lstEmp" runat="server" SelectionMode="Multiple" Rows="15" /></td>
<td><asp:Button id="cmdAdd" runat="server" Text=" > " /><br><asp:Button id="cmdAddAll" runat="server" Text=">>" /><br>
<asp:Button id="cmdDel" runat="server" Text=" < " /><br><asp:Button id="cmdDelAll" runat="server" Text="<<" /></td>
<td><asp:Label id="Label5" runat="server">已选:</asp:Label><br><asp:ListBox id="lstSelEmp" runat="server" Rows="15" /></td></tr></table>
<asp:Label id="Label6" runat="server">已选名称:</asp:Label><asp:TextBox id="txtname" runat="server" ReadOnly="True" Width="400" />
<img id="IMG1" runat="server" alt="确定" src="" onclick="retEmp()" /> <asp:ImageButton id="cmdCancel" runat="server" AlternateText="关闭" />
<div style="display:none"><asp:TextBox id="txtempid" runat="server" /><asp:TextBox id="txttype" runat="server" /><asp:TextBox id="txtclick" runat="server" />
<asp:TextBox id="txtlb" runat="server" /><asp:Label id="lblSelEmpID" runat="server" /></div>
</form></body></html>
