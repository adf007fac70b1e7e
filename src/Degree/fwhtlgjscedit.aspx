<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.fwhtlgjscedit" %>
<html><head><title>分委员会讨论结果修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" ReadOnly="True" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>学位分委员会</td><td><asp:DropDownList id="txtxwhdm" runat="server"></asp:DropDownList></td><td>应到人数</td><td><asp:Label id="lblydrs" runat="server" /></td></tr>
<tr><td>学位类型</td><td><asp:TextBox id="txtxwlxtext" runat="server" ReadOnly="True" /><asp:TextBox id="txtxwlxvalue" runat="server" ReadOnly="True" /></td><td>专业</td><td><asp:TextBox id="txtzytext" runat="server" ReadOnly="True" /><asp:TextBox id="txtzyvalue" runat="server" ReadOnly="True" /></td></tr>
<tr><td>导师</td><td><asp:TextBox id="txtdstext" runat="server" ReadOnly="True" /><asp:TextBox id="txtdsvalue" runat="server" ReadOnly="True" /></td><td>论文题目</td><td><asp:TextBox id="txtlwtm" runat="server" /></td></tr>
<tr><td>违纪处分情况</td><td><asp:TextBox id="txtwjccqk" runat="server" /></td><td>外语统考成绩</td><td><asp:TextBox id="txtsxwyytkcj" runat="server" /></td></tr>
<tr><td>计算机等级证书</td><td><asp:TextBox id="txtwkjsjdjzs" runat="server" /></td><td>应修学分</td><td><asp:TextBox id="txtyxxf" runat="server" /></td></tr>
<tr><td>已修学分</td><td><asp:TextBox id="txtyxxf1" runat="server" /></td><td>课程最高分</td><td><asp:TextBox id="txtzgf" runat="server" /></td></tr>
<tr><td>课程最低分</td><td><asp:TextBox id="txtzdf" runat="server" /></td><td>课程平均分</td><td><asp:TextBox id="txtpjf" runat="server" /></td></tr>
<tr><td>答辩委员会教授数</td><td><asp:TextBox id="txtjsrs" runat="server" /></td><td>博导数</td><td><asp:TextBox id="txtbdrs" runat="server" /></td></tr>
<tr><td>副教授数</td><td><asp:TextBox id="txtfjsrs" runat="server" /></td><td>硕导数</td><td><asp:TextBox id="txtyjyrs" runat="server" /></td></tr>
<tr><td>其他</td><td><asp:TextBox id="txtqtrs" runat="server" /></td><td>参加投票人数</td><td><asp:TextBox id="txtcjtprs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator12" runat="server" ControlToValidate="txtcjtprs" ValidationExpression="\d*" ErrorMessage="请输入数字" Display="Dynamic">*</asp:RegularExpressionValidator></td></tr>
<tr><td>论文答辩成绩</td><td><asp:DropDownList id="txtlwdbcj" runat="server"><asp:ListItem Value="优秀">优秀</asp:ListItem><asp:ListItem Value="良好">良好</asp:ListItem><asp:ListItem Value="中等">中等</asp:ListItem><asp:ListItem Value="及格">及格</asp:ListItem><asp:ListItem Value="不及格">不及格</asp:ListItem></asp:DropDownList></td><td>答辩委员会意见</td><td><asp:DropDownList id="txtxwsyyf" runat="server"><asp:ListItem Value="建议">建议</asp:ListItem><asp:ListItem Value="不建议">不建议</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>分委员会意见</td><td><asp:DropDownList id="txtxwsyyf1" runat="server"><asp:ListItem Value="1">建议授予学位</asp:ListItem><asp:ListItem Value="0">不建议授予学位</asp:ListItem></asp:DropDownList></td><td>审核结果</td><td><asp:RadioButtonList id="droSHJG" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">通过</asp:ListItem><asp:ListItem Value="0">未通过</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>出席人数</td><td><asp:TextBox id="txtcxrs" runat="server" /></td><td>同意人数</td><td><asp:TextBox id="txttyrs" runat="server" /></td></tr>
<tr><td>不同意人数</td><td><asp:TextBox id="txtbtyrs" runat="server" /></td><td>弃权人数</td><td><asp:TextBox id="txtqqrs" runat="server" /></td></tr>
<tr><td>授予年度</td><td><asp:TextBox id="txtsynd" runat="server" /></td><td>批次</td><td><asp:DropDownList id="dropc" runat="server"><asp:ListItem Value="第一批">第一批</asp:ListItem><asp:ListItem Value="第二批">第二批</asp:ListItem><asp:ListItem Value="第三批">第三批</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td><td></td><td></td></tr>
</table>
<span style="display:none"><asp:TextBox id="txtfbdw" runat="server" Visible="False" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtfbdw" Visible="False" /><asp:TextBox id="txtfj" runat="server" Visible="False" /><asp:HyperLink id="linkfj" runat="server" Visible="False" /><asp:TextBox id="txtfbrq" runat="server" Visible="False" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtfbrq" Visible="False" /><input id="filefj" type="file" runat="server" visible="false" /></span>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="search" runat="server" CausesValidation="False">论文成果</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="SubcommitteeReviewPage.aspx">返回</asp:HyperLink>
</form>
</body></html>
