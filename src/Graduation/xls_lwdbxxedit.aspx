<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.xls_lwdbxxedit" %>
<html><head><title>论文答辩信息录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:Label id="lblxh" runat="server" /> 姓名:<asp:Label id="lblxm" runat="server" /> <asp:Label id="lblid" runat="server" Visible="False" /><asp:Label id="lbllwid" runat="server" Visible="False" />
学生类别:<asp:Label id="lblxslx" runat="server" /><asp:Label id="lblxslx1" runat="server" Visible="False" />
导师:<asp:Label id="lblds" runat="server" /><asp:Label id="lblds1" runat="server" Visible="False" />
院系:<asp:Label id="lblyx" runat="server" /><asp:Label id="lblyx1" runat="server" Visible="False" />
专业:<asp:Label id="lblzy" runat="server" /><asp:Label id="lblzy1" runat="server" Visible="False" /><br />
论文题目:<asp:Label id="lbllwtm" runat="server" /><br />
答辩日期:<asp:TextBox id="txtdbrq" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtdbrq" ErrorMessage="答辩日期必须输入" Display="None" />
答辩委员会:<asp:DropDownList id="droDBWYH" runat="server" /> <asp:LinkButton id="linkSearch" runat="server" CausesValidation="False">查看</asp:LinkButton>
学位委员会:<asp:DropDownList id="txtxwhdm" runat="server" /><br />
教授:<asp:TextBox id="txtjsrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtjsrs" ValidationExpression="\d+" ErrorMessage="教授人数须为数字" Display="None" />
博导:<asp:TextBox id="txtbdrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtbdrs" ValidationExpression="\d+" ErrorMessage="博导人数须为数字" Display="None" />
副教授:<asp:TextBox id="txtfjsrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="txtfjsrs" ValidationExpression="\d+" ErrorMessage="副教授人数须为数字" Display="None" />
高工:<asp:TextBox id="txtyjyrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator4" runat="server" ControlToValidate="txtyjyrs" ValidationExpression="\d+" ErrorMessage="高工人数须为数字" Display="None" />
其他:<asp:TextBox id="txtqtrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator5" runat="server" ControlToValidate="txtqtrs" ValidationExpression="\d+" ErrorMessage="其他人数须为数字" Display="None" />
参加投票:<asp:TextBox id="txtcjtprs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator6" runat="server" ControlToValidate="txtcjtprs" ValidationExpression="\d+" ErrorMessage="参加投票人数须为数字" Display="None" /><br />
出席:<asp:TextBox id="txtcxrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator7" runat="server" ControlToValidate="txtcxrs" ValidationExpression="\d+" ErrorMessage="出席人数须为数字" Display="None" />
同意:<asp:TextBox id="txttyrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator8" runat="server" ControlToValidate="txttyrs" ValidationExpression="\d+" ErrorMessage="同意人数须为数字" Display="None" /><asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txttyrs" ControlToCompare="txtcxrs" Operator="LessThanEqual" Type="Integer" ErrorMessage="同意人数不能多于出席人数" Display="None" />
反对:<asp:TextBox id="txtbtyrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator9" runat="server" ControlToValidate="txtbtyrs" ValidationExpression="\d+" ErrorMessage="反对人数须为数字" Display="None" /><asp:CompareValidator id="CompareValidator2" runat="server" ControlToValidate="txtbtyrs" ControlToCompare="txtcxrs" Operator="LessThanEqual" Type="Integer" ErrorMessage="反对人数不能多于出席人数" Display="None" />
弃权:<asp:TextBox id="txtqqrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator10" runat="server" ControlToValidate="txtqqrs" ValidationExpression="\d+" ErrorMessage="弃权人数须为数字" Display="None" /><asp:CompareValidator id="CompareValidator3" runat="server" ControlToValidate="txtqqrs" ControlToCompare="txtcxrs" Operator="LessThanEqual" Type="Integer" ErrorMessage="弃权人数不能多于出席人数" Display="None" /><br />
答辩结论:<asp:RadioButtonList id="rbldbjl" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">通过</asp:ListItem><asp:ListItem Value="0">未通过</asp:ListItem></asp:RadioButtonList>
论文答辩成绩:<asp:DropDownList id="txtlwdbcj" runat="server" /> 外语考试情况:<asp:TextBox id="txtwjccqk" runat="server" />
学位授予月份:<asp:DropDownList id="txtxwsyyf" runat="server" /> 外语统考成绩:<asp:TextBox id="txtsxwyytkcj" runat="server" />
计算机等级证书:<asp:TextBox id="txtwkjsjdjzs" runat="server" /><br />
应修学分:<asp:TextBox id="txtyxxf" runat="server" /> 已修学分:<asp:TextBox id="txtyxxf1" runat="server" />
最高分:<asp:TextBox id="txtzgf" runat="server" /> 最低分:<asp:TextBox id="txtzdf" runat="server" /> 平均分:<asp:TextBox id="txtpjf" runat="server" />
授予年度:<asp:TextBox id="txtsynd" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator12" runat="server" ControlToValidate="txtsynd" ValidationExpression="\d{4}" ErrorMessage="授予年度须为四位数字" Display="None" />
批次:<asp:TextBox id="txtpc" runat="server" /> 备注:<asp:TextBox id="txtbz" runat="server" /><br />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdexit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form>
</body></html>
