<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.szgwshcheck" %>
<html><head><title>学生岗位申请审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:Label id="lblxh" runat="server" /></td><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:Label id="lblzy" runat="server" /></td><td>导师</td><td><asp:Label id="lbldsxm" runat="server" /></td></tr>
<tr><td>聘用起止</td><td><asp:Label id="lblqzny" runat="server" /></td><td>岗位信息</td><td><asp:Label id="lblgwxx" runat="server" /></td></tr>
<tr><td>申请岗位理由</td><td colspan="3"><asp:Label id="lblsqgwly" runat="server" /></td></tr>
<tr><td>助教课程</td><td colspan="3" id="tdHtml" runat="server">课程名称<asp:Label id="lblkcmc" runat="server" /> 主讲教师<asp:Label id="lblzjjs" runat="server" /> 开课学年及学期<asp:Label id="lblkkxnjxq" runat="server" /> 开课院系<asp:Label id="lblkkyx" runat="server" /> 课程类型<asp:Label id="lblkclx" runat="server" /> 周学时<asp:Label id="lblzxs" runat="server" /> 总学时<asp:Label id="lblxs" runat="server" /> 学分<asp:Label id="lblxf" runat="server" /> 选课人数<asp:Label id="lblxkrs" runat="server" /> 备注<asp:Label id="lblbz" runat="server" /></td></tr>
<tr><td>设岗部门意见</td><td colspan="3"><asp:TextBox id="txtsgbmyj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>研究生部意见</td><td colspan="3"><asp:TextBox id="txtyjsbyj" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">审核通过</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="szgwsh.aspx">返回</asp:HyperLink>
</form>
</body></html>
