<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_dadj1" %>
<html><head><title>档案材料批量登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><asp:CheckBox id="CheckBox1" runat="server" Text="录取登记表" /></td><td><asp:CheckBox id="CheckBox2" runat="server" Text="学籍处理材料" /></td><td><asp:CheckBox id="CheckBox3" runat="server" Text="奖惩材料" /></td></tr>
<tr><td><asp:CheckBox id="CheckBox4" runat="server" Text="入党(团)材料" /></td><td><asp:CheckBox id="CheckBox5" runat="server" Text="成绩单" /></td><td><asp:CheckBox id="CheckBox6" runat="server" Text="授予学位决定书" /></td></tr>
<tr><td><asp:CheckBox id="CheckBox7" runat="server" Text="答辩委员会决议(复印件)" /></td><td><asp:CheckBox id="CheckBox8" runat="server" Text="毕业研究生登记表" /></td><td><asp:CheckBox id="CheckBox9" runat="server" Text="报到证存根" /></td></tr>
<tr id="ArchiveRow" runat="server"><td colspan="3"><asp:CheckBox id="CheckBox12" runat="server" Text="档案" /></td></tr>
<tr id="ArchiveSecondaryRow" runat="server"><td colspan="3">非定向、委培研究生</td></tr>
<tr id="DirectedRow" runat="server"><td><asp:CheckBox id="CheckBox10" runat="server" Text="学位证(原件)" /></td><td colspan="2"><asp:CheckBox id="CheckBox11" runat="server" Text="毕业证(原件)" /></td></tr>
<tr><td>备注</td><td colspan="2"><asp:TextBox id="RemarkTextBox" runat="server" Width="400" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">提交</asp:LinkButton>
<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="DadjGl.aspx">返回</asp:HyperLink>
</form>
</body></html>
