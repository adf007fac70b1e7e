<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_info4" %>
<%@ Register TagPrefix="uc1" TagName="student_infotab" Src="WebUserControl1.ascx" %>
<html><head><title>学生学位论文及毕业</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:student_infotab id="student_infotab1" runat="server" />
<table>
<tr><td>论文题目</td><td colspan="3"><asp:TextBox id="txtlwtm" runat="server" /></td></tr>
<tr><td>论文主题词</td><td colspan="3"><asp:TextBox id="txtlwztc" runat="server" /></td></tr>
<tr><td>论文摘要</td><td colspan="3"><asp:TextBox id="txtlwzy" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>英文题目</td><td colspan="3"><asp:TextBox id="txtywlwtm" runat="server" /></td></tr>
<tr><td>英文主题词</td><td colspan="3"><asp:TextBox id="txtywztc" runat="server" /></td></tr>
<tr><td>英文摘要</td><td colspan="3"><asp:TextBox id="txtywzy" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>论文开始日期</td><td><asp:TextBox id="txtlwksrq" runat="server" /></td><td>论文截止日期</td><td><asp:TextBox id="txtlwjzrq" runat="server" /></td></tr>
<tr><td>答辩日期</td><td><asp:TextBox id="txtdbrq" runat="server" /></td><td>申请学位日期</td><td><asp:TextBox id="txtsqxwrq" runat="server" /></td></tr>
<tr><td>授学位日期</td><td><asp:TextBox id="txtsyxwrq" runat="server" /></td><td>学位证号</td><td><asp:TextBox id="txtxwzh" runat="server" /></td></tr>
<tr><td>毕业时间</td><td><asp:TextBox id="txtbysj" runat="server" /></td><td>毕业证号</td><td><asp:TextBox id="txtbyzh" runat="server" /></td></tr>
<tr><td>结束学业状态</td><td><asp:DropDownList id="drojsxyzt" runat="server"></asp:DropDownList></td><td>结束学业日期</td><td><asp:TextBox id="txtjsxyrq" runat="server" /></td></tr>
<tr><td>分配单位</td><td><asp:TextBox id="txtfpdwmc" runat="server" /></td><td>单位类别</td><td><asp:DropDownList id="drofpdwlb" runat="server"></asp:DropDownList></td></tr>
</table>
<asp:TextBox id="txtLWKSR" runat="server" Visible="False" /><asp:TextBox id="txtLWJSR" runat="server" Visible="False" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
