<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation2.pqzssc_add" %>
<html><head><title>拟毕业生添加</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:TextBox id="StudentIdBox" runat="server" AutoPostBack="True" /></td><td>姓名</td><td><asp:TextBox id="StudentNameBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>学历</td><td><asp:Label id="DegreeLevelLabel" runat="server" /></td><td>学制</td><td><asp:TextBox id="StudyLengthBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="SchoolDropDown" runat="server" /></td><td>专业</td><td><asp:DropDownList id="MajorDropDown" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="EthnicityDropDown" runat="server" /></td><td>政治面貌</td><td><asp:DropDownList id="PoliticalStatusDropDown" runat="server" /></td></tr>
<tr><td>生源地</td><td><asp:DropDownList id="RegionDropDown" runat="server" /></td><td>培养方式</td><td><asp:DropDownList id="TrainingModeDropDown" runat="server" /></td></tr>
<tr><td>毕业年份</td><td colspan="3"><asp:TextBox id="GraduationYearBox" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
