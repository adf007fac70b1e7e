<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_kcedit" %>
<html><head><title>课程信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="dmwh_kc.aspx">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>课程编号</td><td><asp:TextBox id="txtKCBH" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtKCBH" ErrorMessage="课程编号不可为空">*</asp:RequiredFieldValidator></td>
<td>课程名称</td><td><asp:TextBox id="txtKCMC" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtKCMC" ErrorMessage="课程名称不可为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>英文名称</td><td><asp:TextBox id="txtKCYWMC" runat="server" /></td><td>开课院系</td><td><asp:DropDownList id="txtYXSH" runat="server" /></td></tr>
<tr><td>课程级别</td><td><asp:DropDownList id="txtKCJBM" runat="server" /></td><td>课程类别</td><td><asp:DropDownList id="txtKCLBM" runat="server" /></td></tr>
<tr><td>学分</td><td><asp:TextBox id="txtKCXF" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="txtKCXF" ErrorMessage="学分不可为空">*</asp:RequiredFieldValidator><asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtKCXF" ValidationExpression="\d+(\.\d+)?" ErrorMessage="学分须为数字">*</asp:RegularExpressionValidator></td>
<td>总学时</td><td><asp:TextBox id="txtKCZXS" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator10" runat="server" ControlToValidate="txtKCZXS" ErrorMessage="总学时不可为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>实验学时</td><td><asp:TextBox id="txtjs" runat="server" /></td><td>授课语言</td><td><asp:TextBox id="txtskyy" runat="server" /></td></tr>
<tr><td>任课教师</td><td><asp:TextBox id="txtJSBH" runat="server" /><asp:TextBox id="txtJSXM" runat="server" ReadOnly="True" /></td><td>考核方式</td><td><asp:DropDownList id="txtKKFS" runat="server" /></td></tr>
<tr><td>开课季节</td><td><asp:DropDownList id="txtKKJJ" runat="server"><asp:ListItem Value="0">春季</asp:ListItem><asp:ListItem Value="1">秋季</asp:ListItem><asp:ListItem Value="2">春秋季</asp:ListItem></asp:DropDownList></td>
<td>是否开课</td><td><asp:DropDownList id="txtSFKK" runat="server"><asp:ListItem Value="1">开课</asp:ListItem><asp:ListItem Value="0">不开课</asp:ListItem><asp:ListItem Value="2">永不开课</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>教学次数</td><td><asp:DropDownList id="txtJLCS" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></td><td>教室类型</td><td><asp:DropDownList id="txtJSLXBM" runat="server" /></td></tr>
<tr><td>学位课及格成绩</td><td><asp:TextBox id="txtxwkcj" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtxwkcj" ErrorMessage="学位课及格成绩不可为空">*</asp:RequiredFieldValidator></td>
<td>非学位课及格成绩</td><td><asp:TextBox id="txtfxwkcj" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtfxwkcj" ErrorMessage="非学位课及格成绩不可为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>成绩按等级</td><td><asp:CheckBox id="txtsj" runat="server" /></td><td>课件地址</td><td><asp:TextBox id="txtkjdz" runat="server" /></td></tr>
<tr><td>学生类别</td><td colspan="3"><asp:CheckBox id="Checkbox2" runat="server" AutoPostBack="True" Text="全选" /><asp:CheckBoxList id="chkxslb" runat="server" RepeatDirection="Horizontal" RepeatColumns="6" /></td></tr>
<tr><td>先修课程</td><td colspan="3"><asp:TextBox id="txtQXKC" runat="server" Width="500" /></td></tr>
<tr><td>课程简介</td><td colspan="3"><asp:TextBox id="txtKCJJ" runat="server" TextMode="MultiLine" Rows="3" Width="500" /></td></tr>
<tr><td>课程要求</td><td colspan="3"><asp:TextBox id="txtKCYQ" runat="server" TextMode="MultiLine" Rows="3" Width="500" /></td></tr>
<tr><td>教学目录</td><td colspan="3"><asp:TextBox id="txtJSML" runat="server" TextMode="MultiLine" Rows="3" Width="500" /></td></tr>
<tr><td>参考文献</td><td colspan="3"><asp:TextBox id="txtckwx" runat="server" TextMode="MultiLine" Rows="3" Width="500" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtBZ" runat="server" Width="500" /></td></tr>
</table>
<div style="display:none"><asp:TextBox id="txtywmc" runat="server" /><asp:TextBox id="txtxwxf" runat="server" /><asp:TextBox id="Textbox2" runat="server" /><asp:TextBox id="Textbox3" runat="server" /><asp:DropDownList id="Dropdownlist5" runat="server" />
<asp:TextBox id="Textbox5" runat="server" /><asp:TextBox id="Textbox6" runat="server" /><asp:TextBox id="Textbox7" runat="server" /><asp:TextBox id="Textbox8" runat="server" /><asp:TextBox id="Textbox9" runat="server" /><asp:TextBox id="Textbox10" runat="server" /><asp:TextBox id="Textbox11" runat="server" />
<asp:TextBox id="txtzy" runat="server" /><asp:CheckBox id="CheckBox1" runat="server" /><asp:LinkButton id="LinkButton2" runat="server" /><asp:LinkButton id="linkPrv" runat="server" /></div>
</form>
</body></html>
