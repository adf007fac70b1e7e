<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.WebControl.SelectCoursePage" %>
<html><head><title>选择课程</title>
<script language="javascript">
function retEmp(){var f=opener?opener.document.forms[0]:null,t=document.Form1.txttype.value;
if(f&&f[t])f[t].value=document.Form1.txtempid.value;if(f&&f[t+'mc'])f[t+'mc'].value=document.Form1.txtname.value;window.close();}
</script></head>
<body><form id="Form1" runat="server">
<asp:Label id="Label1" runat="server">院系:</asp:Label><asp:DropDownList id="drpPosition" runat="server" AutoPostBack="True" />
<asp:TextBox id="txtSeach" runat="server" /><asp:LinkButton id="cmdSeachEmp" runat="server">查找</asp:LinkButton>
<table><tr><td><asp:Label id="Label3" runat="server">课程:</asp:Label><br><asp:ListBox id="EmployeeList" runat="server" Rows="15" DataTextField="dsxm" DataValueField="dsbh" /></td>
<td><asp:Button id="cmdAdd" runat="server" Text=" > " /><br><asp:Button id="cmdDel" runat="server" Text=" < " /></td>
<td><asp:Label id="Label5" runat="server">已选:</asp:Label><br><asp:ListBox id="SelectedEmployeeList" runat="server" Rows="15" /></td></tr></table>
<asp:Label id="Label6" runat="server">已选课程:</asp:Label><asp:TextBox id="txtname" runat="server" ReadOnly="True" />
<input type="button" value="确定" onclick="retEmp()"> <asp:ImageButton id="cmdCancel" runat="server" AlternateText="关闭" />
<div style="display:none"><asp:TextBox id="txtempid" runat="server" /><asp:TextBox id="txttype" runat="server" /><asp:TextBox id="SelectionModeTextBox" runat="server" /><asp:TextBox id="JpTextBox" runat="server" /></div>
</form></body></html>
