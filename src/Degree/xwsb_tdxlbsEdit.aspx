<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwsb_tdxlbsEdit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>同等学力博士学位上报信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>学校代码</td><td><asp:Label id="lblxxdm" runat="server" /></td><td>培养单位码</td><td><asp:Label id="lblpydwm" runat="server" /></td></tr>
<tr><td>学位码</td><td><asp:Label id="lblxwm" runat="server" /></td><td>学科门类码</td><td><asp:Label id="lblxkmlm" runat="server" /></td></tr>
<tr><td>一级学科码</td><td><asp:Label id="lblyjxkm" runat="server" /></td><td>二级学科码</td><td><asp:Label id="lblejxkm" runat="server" /></td></tr>
<tr><td>自主设置专业名称</td><td><asp:Label id="lblzzszzymc" runat="server" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="drpxbm" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList></td><td>民族</td><td><asp:DropDownList id="drpmzm" runat="server"></asp:DropDownList></td></tr>
<tr><td>国别</td><td><asp:DropDownList id="drpgbm" runat="server"></asp:DropDownList></td><td>籍贯</td><td><asp:DropDownList id="drpjgm" runat="server"></asp:DropDownList></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="drpzzmmm" runat="server"></asp:DropDownList></td><td>证件号码</td><td><asp:TextBox id="txtzjhm" runat="server" /></td></tr>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /></td><td>导师</td><td><asp:DropDownList id="drpdsxm" runat="server"></asp:DropDownList></td></tr>
<tr><td>导师职称</td><td><asp:DropDownList id="drpjszc" runat="server"></asp:DropDownList></td><td>学位证书号</td><td><asp:TextBox id="txtxwzsh" runat="server" /></td></tr>
<tr><td>是否硕博连读</td><td><asp:DropDownList id="drpsfyjsy" runat="server"><asp:ListItem Value="否">否</asp:ListItem><asp:ListItem Value="是">是</asp:ListItem></asp:DropDownList></td><td>最后学历</td><td><asp:DropDownList id="drpzhxl" runat="server"></asp:DropDownList></td></tr>
<tr><td>本科毕业学校</td><td><asp:DropDownList id="drpbkbyxx" runat="server"></asp:DropDownList></td><td>获学士学位学校</td><td><asp:DropDownList id="drpxsxwxx" runat="server"></asp:DropDownList></td></tr>
<tr><td>学士学位门类</td><td><asp:DropDownList id="drphxmlm" runat="server"></asp:DropDownList></td><td>学士学位专业</td><td><asp:DropDownList id="drphxzydm" runat="server"></asp:DropDownList></td></tr>
<tr><td>论文题目</td><td><asp:TextBox id="txtxwlwtm" runat="server" /></td><td>论文主题词</td><td><asp:TextBox id="txtlwztc" runat="server" /></td></tr>
<tr><td>论文类型</td><td><asp:DropDownList id="drplwlx" runat="server"></asp:DropDownList></td><td>论文选题来源</td><td><asp:DropDownList id="drplwxtly" runat="server"></asp:DropDownList></td></tr>
<tr><td>论文字数</td><td><asp:TextBox id="txtlwzs" runat="server" /></td><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
<tr><td>入学日期</td><td><igtxt:WebDateTimeEdit id="txtrxrq" runat="server" /></td><td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" /></td></tr>
<tr><td>获学士学位日期</td><td><igtxt:WebDateTimeEdit id="txthxxwrq" runat="server" /></td><td>论文开始日期</td><td><igtxt:WebDateTimeEdit id="txtlwksrq" runat="server" /></td></tr>
<tr><td>论文答辩日期</td><td><igtxt:WebDateTimeEdit id="txtlwdbrq" runat="server" /></td><td>获学位日期</td><td><igtxt:WebDateTimeEdit id="txthxwrq" runat="server" /></td></tr>
<tr><td>硕士毕业学校</td><td><asp:DropDownList id="drpssbyxxdm" runat="server"></asp:DropDownList></td><td>获硕士学位学校</td><td><asp:DropDownList id="drpssxwxxdm" runat="server"></asp:DropDownList></td></tr>
<tr><td>硕士学位门类</td><td><asp:DropDownList id="drphsmlm" runat="server"></asp:DropDownList></td><td>硕士学位专业</td><td><asp:DropDownList id="drphszydm" runat="server"></asp:DropDownList></td></tr>
<tr><td>获硕士学位日期</td><td><igtxt:WebDateTimeEdit id="txthsxwrq" runat="server" /></td><td>国内刊物论文数</td><td><asp:TextBox id="txtgnkw" runat="server" /></td></tr>
<tr><td>国外刊物论文数</td><td><asp:TextBox id="txtgwkw" runat="server" /></td><td>国内会议论文数</td><td><asp:TextBox id="txtgnhy" runat="server" /></td></tr>
<tr><td>国际会议论文数</td><td><asp:TextBox id="txtgjhy" runat="server" /></td><td>著作数</td><td><asp:TextBox id="txtzzs" runat="server" /></td></tr>
<tr><td>SCI</td><td><asp:TextBox id="txtsci" runat="server" /></td><td>EI</td><td><asp:TextBox id="txtei" runat="server" /></td></tr>
<tr><td>ISTP</td><td><asp:TextBox id="txtistp" runat="server" /></td><td>CSCD</td><td><asp:TextBox id="txtcscd" runat="server" /></td></tr>
<tr><td>国家一等奖</td><td><asp:TextBox id="txtcj1" runat="server" /></td><td>国家二等奖</td><td><asp:TextBox id="txtcj2" runat="server" /></td></tr>
<tr><td>国家三等奖</td><td><asp:TextBox id="txtcj3" runat="server" /></td><td>国家四等奖</td><td><asp:TextBox id="txtcj4" runat="server" /></td></tr>
<tr><td>省部一等奖</td><td><asp:TextBox id="txtsb1" runat="server" /></td><td>省部二等奖</td><td><asp:TextBox id="txtsb2" runat="server" /></td></tr>
<tr><td>省部三等奖</td><td><asp:TextBox id="txtsb3" runat="server" /></td><td>专利数</td><td><asp:TextBox id="txtzls" runat="server" /></td></tr>
<tr><td>SSCI</td><td><asp:TextBox id="txtssci" runat="server" /></td><td>A&amp;HCI</td><td><asp:TextBox id="txtahci" runat="server" /></td></tr>
<tr><td>CSSCI</td><td><asp:TextBox id="txtcssci" runat="server" /></td><td>工作单位</td><td><asp:TextBox id="txtgzdw" runat="server" /></td></tr>
<tr><td>工作单位通讯地址</td><td><asp:TextBox id="txtgzdwtxz" runat="server" /></td><td>工作单位邮编</td><td><asp:TextBox id="txtgzdwyb" runat="server" /></td></tr>
<tr><td>行政职务</td><td><asp:TextBox id="txtxzzw" runat="server" /></td><td>专业技术职称</td><td><asp:DropDownList id="drpzyjszcm" runat="server"></asp:DropDownList></td></tr>
<tr><td>工作年限</td><td><asp:TextBox id="txtgznx" runat="server" /></td><td>推荐人一</td><td><asp:TextBox id="txttjr1" runat="server" /></td></tr>
<tr><td>推荐人一单位</td><td><asp:TextBox id="txttjr1dw" runat="server" /></td><td>推荐人一职称</td><td><asp:DropDownList id="drptjr1zcm" runat="server"></asp:DropDownList></td></tr>
<tr><td>推荐人二职称</td><td><asp:DropDownList id="drptjr2zcm" runat="server"></asp:DropDownList></td><td>推荐人二</td><td><asp:TextBox id="txttjr2" runat="server" /></td></tr>
<tr><td>推荐人二单位</td><td><asp:TextBox id="txttjr2dw" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="linkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
