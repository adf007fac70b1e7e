<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.szgwmscheck" %>
<html><head><title>学生岗位面试</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:Label id="lblxh" runat="server" /></td><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:Label id="lblzy" runat="server" /></td><td>导师</td><td><asp:Label id="lbldsxm" runat="server" /></td></tr>
<tr><td>聘用起止</td><td><asp:Label id="lblqzny" runat="server" /></td><td>岗位信息</td><td><asp:Label id="lblgwxx" runat="server" /></td></tr>
<tr><td>申请岗位理由</td><td colspan="3"><asp:Label id="lblsqgwly" runat="server" /></td></tr>
<tr><td>设岗部门意见</td><td colspan="3"><asp:TextBox id="txtsgbmyj" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>研究生部意见</td><td colspan="3"><asp:TextBox id="txtyjsbyj" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>面试结论</td><td colspan="3"><asp:TextBox id="txtmsjl" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>面试结果</td><td colspan="3"><asp:RadioButton id="rdotg" runat="server" GroupName="tg" Text="通过" Checked="True" /><asp:RadioButton id="btntg1" runat="server" GroupName="tg" Text="不通过" /></td></tr>
<tr><td>未录用原因</td><td colspan="3"><asp:TextBox id="txtwtgyy" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="szgwms.aspx">返回</asp:HyperLink>
</form>
</body></html>
