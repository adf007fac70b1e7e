<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.StudentBasicInfoPage" %>
<html><head><title>学生基本信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">学生基本信息</asp:Label>
<asp:ValidationSummary id="valSum" runat="server" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" ReadOnly="True" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="drpyx" runat="server" /></td><td>专业</td><td><asp:DropDownList id="drpzy" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="drpxb" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td><td>出生日期</td><td><asp:TextBox id="txtcsrq" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox id="txtsfzh" runat="server" /></td><td>籍贯</td><td><asp:TextBox id="txtjg" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="drpzzmm" runat="server" /></td><td>民族</td><td><asp:DropDownList id="drpmz" runat="server" /></td></tr>
<tr><td>家庭地址</td><td><asp:TextBox id="txtjtdz" runat="server" /></td><td>邮政编码</td><td><asp:TextBox id="txtyzbm" runat="server" /></td></tr>
<tr><td>文化程度</td><td><asp:DropDownList id="drpwhcd" runat="server" /></td><td>工作单位</td><td><asp:TextBox id="txtgzdw" runat="server" /></td></tr>
<tr><td>原毕业学校</td><td><asp:TextBox id="txtybyyx" runat="server" /></td><td>原毕业日期</td><td><asp:TextBox id="txtybyrq" runat="server" /></td></tr>
<tr><td>获学士专业</td><td><asp:TextBox id="txthxszy" runat="server" /></td><td>获得学位</td><td><asp:DropDownList id="drphdxw" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:DropDownList id="drpds" runat="server" /></td><td></td><td></td></tr>
<tr><td>统考外语语种</td><td><asp:TextBox id="txttkwyyz" runat="server" /></td><td>成绩</td><td><asp:TextBox id="txtcj" runat="server" /></td></tr>
<tr><td>考试时间</td><td><asp:TextBox id="txttkwysj" runat="server" /></td><td>证书号码</td><td><asp:TextBox id="txttkzshm" runat="server" /></td></tr>
<tr><td>综合考试名称</td><td><asp:TextBox id="txtzhksmc" runat="server" /></td><td>成绩</td><td><asp:TextBox id="txtzhkscj" runat="server" /></td></tr>
<tr><td>考试时间</td><td><asp:TextBox id="txtzhkssj" runat="server" /></td><td>证书号码</td><td><asp:TextBox id="txtzhzshm" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz1" runat="server" /></td></tr>
<tr><td>论文题目</td><td colspan="3"><asp:TextBox id="txtlwtm" runat="server" /></td></tr>
<tr><td>主题词</td><td colspan="3"><asp:TextBox id="txtlwztc" runat="server" /></td></tr>
<tr><td>开始日期</td><td><asp:TextBox id="ksrq" runat="server" /></td><td>截止日期</td><td><asp:TextBox id="jzrq" runat="server" /></td></tr>
<tr><td>答辩日期</td><td><asp:TextBox id="dbrq" runat="server" /></td><td></td><td></td></tr>
<tr><td>论文摘要</td><td colspan="3"><asp:TextBox id="txtlwzy" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server" Visible="False">保存</asp:LinkButton> <asp:LinkButton id="lnkExit" runat="server">关闭</asp:LinkButton>
</form>
</body></html>
