<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.ReviewAuditPage" %>
<html><head><title>中期筛选考核(查看)</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table border="1">
<tr><td>学号</td><td><asp:Label id="lblxh" runat="server" /></td><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:Label id="lblds" runat="server" /></td><td>院系</td><td><asp:Label id="lblyx" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:Label id="lblzy" runat="server" /></td><td>研究方向</td><td><asp:Label id="lblyjfx" runat="server" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server">奖励处分</asp:Label></td><td colspan="3"><asp:TextBox id="txtjscf" runat="server" Width="400" /></td></tr>
<tr><td><asp:Label id="Label4" runat="server">政治思想表现</asp:Label></td><td colspan="3"><asp:TextBox id="txtzzsxbx" runat="server" Width="400" /></td></tr>
<tr><td><asp:Label id="Label5" runat="server">实践环节</asp:Label></td><td colspan="3">教学实践:<asp:TextBox id="txtjxsj" runat="server" Width="80" /> 社会实践:<asp:TextBox id="txtshsj" runat="server" Width="80" /> 学术活动:<asp:TextBox id="txtxshd" runat="server" Width="80" /></td></tr>
<tr><td><asp:Label id="Label6" runat="server">学分</asp:Label></td><td colspan="3">已修学位课学分:<asp:Label id="lblyxxwxf" runat="server" /> 已修总学分:<asp:Label id="lblyxzxf" runat="server" /> 未修学位课学分:<asp:Label id="lblwxxwxf" runat="server" /> 未修学分总数:<asp:Label id="lblwxxfzs" runat="server" /></td></tr>
<tr><td><asp:Label id="Label9" runat="server">学位课平均绩点</asp:Label></td><td><asp:Label id="lblxwkcjd" runat="server" /></td><td>绩点达到要求</td><td><asp:DropDownList id="drpxwkcjd" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label id="Label10" runat="server">必修课程成绩</asp:Label></td><td colspan="3"><asp:TextBox id="txtbxkccj" runat="server" Width="400" /></td></tr>
<tr><td><asp:Label id="Label11" runat="server">论文及科研成果</asp:Label></td><td colspan="3"><asp:TextBox id="txtkycg" runat="server" Width="400" /></td></tr>
<tr><td><asp:Label id="Label12" runat="server">开题</asp:Label></td><td colspan="3">开题结果:<asp:DropDownList id="drpktjg" runat="server"><asp:ListItem Value="1">通过</asp:ListItem><asp:ListItem Value="0">未通过</asp:ListItem></asp:DropDownList> 开题成绩:<asp:TextBox id="txtlwktcj" runat="server" Width="80" /></td></tr>
<tr><td>导师意见</td><td colspan="3"><asp:TextBox id="txtdsyj" runat="server" TextMode="MultiLine" Width="400" /></td></tr>
<tr><td>考核组评语</td><td colspan="3"><asp:TextBox id="txtjbyj" runat="server" TextMode="MultiLine" Width="400" /></td></tr>
<tr><td>考核等级</td><td><asp:DropDownList id="drpkhdj" runat="server"><asp:ListItem Value="优秀">优秀</asp:ListItem><asp:ListItem Value="良好">良好</asp:ListItem><asp:ListItem Value="合格">合格</asp:ListItem><asp:ListItem Value="不合格">不合格</asp:ListItem></asp:DropDownList></td>
<td>分委会结果</td><td><asp:DropDownList id="drpfwh" runat="server"><asp:ListItem Value="0">未审议</asp:ListItem><asp:ListItem Value="1">同意</asp:ListItem><asp:ListItem Value="2">不同意</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz" runat="server" Width="400" /></td></tr>
</table>
<asp:TextBox id="TextBox1" runat="server" Visible="False" /><asp:TextBox id="TextBox2" runat="server" Visible="False" /><asp:TextBox id="TextBox3" runat="server" Visible="False" /><asp:TextBox id="TextBox4" runat="server" Visible="False" />
<asp:TextBox id="TextBox5" runat="server" Visible="False" /><asp:TextBox id="TextBox6" runat="server" Visible="False" /><asp:TextBox id="TextBox7" runat="server" Visible="False" /><asp:TextBox id="TextBox8" runat="server" Visible="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:LinkButton id="LinkExit" runat="server">关闭</asp:LinkButton>
</form>
</body></html>
