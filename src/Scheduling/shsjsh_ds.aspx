<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ReviewScoreEditPage" %>
<html>
<head><title>社会实践导师审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>实践类别</td><td><asp:DropDownList id="drpsjlb" runat="server"><asp:ListItem Value="10">社会实践</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>实践形式</td><td><asp:TextBox id="txtsjxs" runat="server" ReadOnly="True" /></td></tr>
<tr><td>实践总学时</td><td><asp:TextBox id="txtsjzxs" runat="server" ReadOnly="True" /></td></tr>
<tr><td>起止时间</td><td><asp:TextBox id="txtqzrq" runat="server" ReadOnly="True" /> 至 <asp:TextBox id="txtjzrq" runat="server" ReadOnly="True" /></td></tr>
<tr><td>实践内容</td><td><asp:TextBox id="txtsjnr" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>个人实践小结</td><td><asp:TextBox id="txtsjxj" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>指导教师意见</td><td><asp:TextBox id="txtzdjsyj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>院系意见</td><td><asp:TextBox id="txtsjxzyj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>院系审核意见</td><td><asp:TextBox id="txtyxyj" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>成绩</td><td><asp:DropDownList id="drpsjcj" runat="server">
	<asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>中等</asp:ListItem><asp:ListItem>及格</asp:ListItem><asp:ListItem>不合格</asp:ListItem><asp:ListItem>未审核</asp:ListItem>
</asp:DropDownList></td></tr>
</table>
<input id="cmdQuery" type="image" alt="查询" runat="server" visible="false" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="shsjshlist_dssh.aspx">返回</asp:HyperLink>
</form>
</body>
</html>
