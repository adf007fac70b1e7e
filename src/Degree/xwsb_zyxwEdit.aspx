<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwsb_zyxwEdit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>专业学位上报信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>学校代码</td><td><asp:Label id="lblxxdm" runat="server" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="drpxbm" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList></td><td>民族</td><td><asp:DropDownList id="drpmzm" runat="server"></asp:DropDownList></td></tr>
<tr><td>国别</td><td><asp:DropDownList id="drpgbm" runat="server"></asp:DropDownList></td><td>政治面貌</td><td><asp:DropDownList id="drpzzmmm" runat="server"></asp:DropDownList></td></tr>
<tr><td>证件号码</td><td><asp:TextBox id="txtzjhm" runat="server" /></td><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /></td></tr>
<tr><td>学生类别</td><td><asp:DropDownList id="drpxslb" runat="server"></asp:DropDownList></td><td>录取类别</td><td><asp:DropDownList id="drplqlb" runat="server"></asp:DropDownList></td></tr>
<tr><td>学习方式</td><td><asp:DropDownList id="drpxxfs" runat="server"></asp:DropDownList></td><td>导师</td><td><asp:DropDownList id="drpdsxm" runat="server"></asp:DropDownList></td></tr>
<tr><td>毕业证号</td><td><asp:TextBox id="txtbyzh" runat="server" /></td><td>学位证书号</td><td><asp:TextBox id="txtxwzsh" runat="server" /></td></tr>
<tr><td>是否硕博连读</td><td><asp:DropDownList id="drpsfyjsy" runat="server"><asp:ListItem Value="否">否</asp:ListItem><asp:ListItem Value="是">是</asp:ListItem></asp:DropDownList></td><td>最后学历</td><td><asp:DropDownList id="drpzhxl" runat="server"></asp:DropDownList></td></tr>
<tr><td>本科毕业学校</td><td><asp:DropDownList id="drpbkbyxx" runat="server"></asp:DropDownList></td><td>获学士学位学校</td><td><asp:DropDownList id="drpxsxwxx" runat="server"></asp:DropDownList></td></tr>
<tr><td>学士学位门类</td><td><asp:DropDownList id="drphxmlm" runat="server"></asp:DropDownList></td><td>学士学位专业</td><td><asp:DropDownList id="drphxzydm" runat="server"></asp:DropDownList></td></tr>
<tr><td>论文题目</td><td><asp:TextBox id="txtxwlwtm" runat="server" /></td><td>论文主题词</td><td><asp:TextBox id="txtlwztc" runat="server" /></td></tr>
<tr><td>论文类型</td><td><asp:DropDownList id="drplwlx" runat="server"></asp:DropDownList></td><td>论文选题来源</td><td><asp:DropDownList id="drplwxtly" runat="server"></asp:DropDownList></td></tr>
<tr><td>就业单位性质</td><td><asp:DropDownList id="drpjydwxzm" runat="server"></asp:DropDownList></td><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
<tr><td>入学日期</td><td><igtxt:WebDateTimeEdit id="txtrxrq" runat="server" /></td><td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" /></td></tr>
<tr><td>获学位日期</td><td><igtxt:WebDateTimeEdit id="txtxwrq" runat="server" /></td><td>获学士学位日期</td><td><igtxt:WebDateTimeEdit id="txthxxwrq" runat="server" /></td></tr>
<tr><td>论文开始日期</td><td><igtxt:WebDateTimeEdit id="txtlwksrq" runat="server" /></td><td>论文答辩日期</td><td><igtxt:WebDateTimeEdit id="txtlwdbrq" runat="server" /></td></tr>
<tr><td>专业学位类别码</td><td><asp:Label id="lblzyxwlbm" runat="server" /></td><td>领域代码</td><td><asp:Label id="lbllydm" runat="server" /></td></tr>
<tr><td>导师职称</td><td><asp:DropDownList id="drpjszc" runat="server"></asp:DropDownList></td><td>毕业日期</td><td><igtxt:WebDateTimeEdit id="txtbyrq" runat="server" /></td></tr>
<tr><td>姓名拼音</td><td><asp:TextBox id="txtxmpy" runat="server" /></td><td>证件类型</td><td><asp:DropDownList id="drpzjlx" runat="server"></asp:DropDownList></td></tr>
<tr><td>生源所在地</td><td><asp:DropDownList id="drphkszssm" runat="server"></asp:DropDownList></td><td>毕业去向</td><td><asp:DropDownList id="drpqx" runat="server"></asp:DropDownList></td></tr>
<tr><td>档案接收单位所在地</td><td><asp:DropDownList id="drpjydwss" runat="server"></asp:DropDownList></td><td>工作性质</td><td><asp:DropDownList id="drpgzxz" runat="server"></asp:DropDownList></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="linkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
