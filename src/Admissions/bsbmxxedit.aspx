<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.bsbmxxedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>博士报名信息修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>博士报名信息修改</h3>
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:Label id="lblmsg" runat="server" ForeColor="Red" />
<table id="tab1" runat="server">
<tr id="Tr1" runat="server"><td id="Td1" runat="server" colspan="4">考生基本信息</td></tr>
<tr><td>招生单位</td><td><asp:TextBox id="txtdwdm" runat="server" ReadOnly="True" /> <asp:TextBox id="txtdwmc" runat="server" ReadOnly="True" /></td><td></td><td></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtxm" ErrorMessage="请输入姓名" Display="None" /></td>
<td>姓名拼音</td><td><asp:TextBox id="txtxmpy" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtxmpy" ErrorMessage="请输入姓名拼音" Display="None" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="txtxbm" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList></td>
<td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" /></td></tr>
<tr><td>证件类型</td><td><asp:DropDownList id="txtzjlx" runat="server"><asp:ListItem Value="1">居民身份证</asp:ListItem><asp:ListItem Value="2">军官证</asp:ListItem><asp:ListItem Value="3">士兵证</asp:ListItem><asp:ListItem Value="4">文职干部证</asp:ListItem><asp:ListItem Value="A">护照</asp:ListItem></asp:DropDownList></td>
<td>证件号码</td><td><asp:TextBox id="txtsfzh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="txtsfzh" ErrorMessage="请输入证件号码" Display="None" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="txtmzm" runat="server"></asp:DropDownList></td><td>婚否</td><td><asp:DropDownList id="txthfm" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="txtzzmmm" runat="server"></asp:DropDownList></td><td>现役军人</td><td><asp:DropDownList id="txtxyjrm" runat="server"><asp:ListItem Value="3">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>户口所在地</td><td><asp:DropDownList id="txthkszssm" runat="server"></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="txthkszssm" ErrorMessage="请选择户口所在地" Display="None" /></td>
<td>考生来源</td><td><asp:DropDownList id="txtkslym" runat="server"><asp:ListItem Value="1">应届硕士毕业生</asp:ListItem><asp:ListItem Value="2">在职人员</asp:ListItem><asp:ListItem Value="3">其他人员</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator8" runat="server" ControlToValidate="txtkslym" ErrorMessage="请选择考生来源" Display="None" /></td></tr>
<tr><td>学习或工作单位</td><td><asp:TextBox id="txtksdw" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="txtksdw" ErrorMessage="请输入学习或工作单位" Display="None" /></td>
<td>档案所在地</td><td><asp:DropDownList id="txtdwszssm" runat="server"></asp:DropDownList></td></tr>
<tr><td>档案所在单位地址</td><td><asp:TextBox id="txtksdwdz" runat="server" /></td><td>邮编</td><td><asp:TextBox id="txtksdwyb" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="txtksdwyb" ValidationExpression="\d{6}" ErrorMessage="邮编应为6位数字" Display="None" /></td></tr>
</table>
<table id="tab2" runat="server">
<tr><td colspan="4">学历学位</td></tr>
<tr><td>最后学位</td><td><asp:DropDownList id="txtxwm" runat="server"><asp:ListItem Value="1">硕士</asp:ListItem><asp:ListItem Value="2">学士</asp:ListItem><asp:ListItem Value="3">无</asp:ListItem></asp:DropDownList></td>
<td>获学位方式</td><td><asp:DropDownList id="txtxwfsm" runat="server"><asp:ListItem Value="1">普通全日制</asp:ListItem><asp:ListItem Value="2">在职人员以研究生毕业同等学力</asp:ListItem><asp:ListItem Value="3">其他</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator18" runat="server" ControlToValidate="txtxwfsm" ErrorMessage="请选择获学位方式" Display="None" /></td></tr>
<tr><td>获学位单位</td><td><asp:DropDownList id="txtxwdwm" runat="server"></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator7" runat="server" ControlToValidate="txtxwdwm" ErrorMessage="请选择获学位单位" Display="None" /></td>
<td>获学位年月</td><td><igtxt:WebDateTimeEdit id="txtxwnd" runat="server" /></td></tr>
<tr><td>学位证书编号</td><td><asp:TextBox id="txtxwzh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="txtxwzh" ErrorMessage="请输入学位证书编号" Display="None" /></td>
<td>最后学历</td><td><asp:DropDownList id="drpzhxl" runat="server"><asp:ListItem Value="1">研究生</asp:ListItem><asp:ListItem Value="2">本科</asp:ListItem><asp:ListItem Value="3">专科</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>学历证书编号</td><td><asp:TextBox id="txtxlzs" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator9" runat="server" ControlToValidate="txtxlzs" ErrorMessage="请输入学历证书编号" Display="None" /></td><td></td><td></td></tr>
<tr><td colspan="4">报考信息</td></tr>
<tr><td>考试方式</td><td><asp:DropDownList id="txtksfsm" runat="server" AutoPostBack="True"><asp:ListItem Value="21">普通招考</asp:ListItem><asp:ListItem Value="22">硕博连读</asp:ListItem><asp:ListItem Value="23">直接攻博</asp:ListItem></asp:DropDownList></td>
<td>报考类别</td><td><asp:DropDownList id="txtbklbm" runat="server"><asp:ListItem Value="11">定向就业</asp:ListItem><asp:ListItem Value="12">非定向就业</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator23" runat="server" ControlToValidate="txtbklbm" ErrorMessage="请选择报考类别" Display="None" /></td></tr>
<tr><td>报考院系</td><td><asp:DropDownList id="txtyxsm" runat="server" AutoPostBack="True"></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator16" runat="server" ControlToValidate="txtyxsm" ErrorMessage="请选择报考院系" Display="None" /></td>
<td>报考专业</td><td><asp:DropDownList id="txtzydm" runat="server" AutoPostBack="True"></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator17" runat="server" ControlToValidate="txtzydm" ErrorMessage="请选择报考专业" Display="None" /></td></tr>
<tr><td>报考导师</td><td><asp:DropDownList id="drpdsxx" runat="server" AutoPostBack="True"></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator10" runat="server" ControlToValidate="drpdsxx" ErrorMessage="请选择报考导师" Display="None" /></td>
<td>研究方向</td><td><asp:DropDownList id="drpyjfx" runat="server" AutoPostBack="True"></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator21" runat="server" ControlToValidate="drpyjfx" ErrorMessage="请选择研究方向" Display="None" /></td></tr>
<tr><td>外国语</td><td><asp:DropDownList id="drpywk1" runat="server"></asp:DropDownList></td><td>业务课一</td><td><asp:DropDownList id="drpywk2" runat="server"></asp:DropDownList></td></tr>
<tr><td>业务课二</td><td><asp:DropDownList id="drpywk3" runat="server"></asp:DropDownList></td><td></td><td></td></tr>
<tr><td colspan="4">联系方式</td></tr>
<tr><td>通讯地址</td><td><asp:TextBox id="txttxdz" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator14" runat="server" ControlToValidate="txttxdz" ErrorMessage="请输入通讯地址" Display="None" /></td>
<td>邮政编码</td><td><asp:TextBox id="txtyzbm" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator13" runat="server" ControlToValidate="txtyzbm" ErrorMessage="请输入邮政编码" Display="None" /><asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtyzbm" ValidationExpression="\d{6}" ErrorMessage="邮政编码应为6位数字" Display="None" /></td></tr>
<tr><td>固定电话</td><td><asp:TextBox id="txtlxdh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator15" runat="server" ControlToValidate="txtlxdh" ErrorMessage="请输入固定电话" Display="None" /></td>
<td>移动电话</td><td><asp:TextBox id="txtlxsj" runat="server" /></td></tr>
<tr><td>电子信箱</td><td><asp:TextBox id="txtdzxx" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtdzxx" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子信箱格式不对" Display="None" /></td>
<td>备用信息</td><td><asp:TextBox id="txtbyxx" runat="server" /></td></tr>
</table>
<asp:Button id="Button1" runat="server" Text="保存" /> <a href="DoctoralApplicationList.aspx">返回</a>
</form>
</body></html>
