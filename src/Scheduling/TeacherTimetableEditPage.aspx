<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.TeacherTimetableEditPage" %>
<html>
<head><title>任课教师排课冲突设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server">教师</asp:Label> <asp:TextBox id="TeacherCodeBox" runat="server" ReadOnly="True" /> <asp:TextBox id="TeacherNameBox" runat="server" ReadOnly="True" />
<asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">选中的节次不能排课</asp:ListItem><asp:ListItem Value="0">选中的节次可以排课</asp:ListItem></asp:RadioButtonList>
<table><tr>
<td>星期1<asp:CheckBoxList id="WeekdaySlots1" runat="server" DataValueField="id" DataTextField="mc" /></td>
<td>星期2<asp:CheckBoxList id="WeekdaySlots2" runat="server" DataValueField="id" DataTextField="mc" /></td>
<td>星期3<asp:CheckBoxList id="WeekdaySlots3" runat="server" DataValueField="id" DataTextField="mc" /></td>
<td>星期4<asp:CheckBoxList id="WeekdaySlots4" runat="server" DataValueField="id" DataTextField="mc" /></td>
<td>星期5<asp:CheckBoxList id="WeekdaySlots5" runat="server" DataValueField="id" DataTextField="mc" /></td>
<td>星期6<asp:CheckBoxList id="WeekdaySlots6" runat="server" DataValueField="id" DataTextField="mc" /></td>
<td>星期7<asp:CheckBoxList id="WeekdaySlots7" runat="server" DataValueField="id" DataTextField="mc" /></td>
</tr></table>
<asp:Button id="Button1" runat="server" Text="全选" /> <asp:Button id="Button3" runat="server" Text="全不选" /> <asp:Button id="Button2" runat="server" Text="关闭" Visible="False" />
<asp:LinkButton id="cmdRefresh" runat="server">保存</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="TeacherTimetablePage2.aspx">返回</asp:HyperLink>
</form>
</body>
</html>
