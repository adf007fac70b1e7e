<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_info1" %>
<%@ Register TagPrefix="uc1" TagName="student_infotab" Src="WebUserControl1.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生基本信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:student_infotab id="student_infotab1" runat="server" />
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不可为空!" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtxm" ErrorMessage="姓名不可为空!" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="droyx" ErrorMessage="请选择院系!" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtnj" ErrorMessage="年级不可为空!" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="droxslb" ErrorMessage="请选择学生类别!" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator6" runat="server" ControlToValidate="txtsfzh" ErrorMessage="身份证号不可为空!" Display="None" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td>
<td rowspan="4"><asp:Image id="imgPhoto" runat="server" AlternateText="照片" /><br /><input type="file" id="file1" runat="server" /> <asp:LinkButton id="LinkButton1" runat="server" CausesValidation="False">上传照片</asp:LinkButton></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="droxb" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td><td>年级</td><td><asp:TextBox id="txtnj" runat="server" /></td></tr>
<tr><td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" /></td><td>入学日期</td><td><igtxt:WebDateTimeEdit id="txtrxrq" runat="server" /></td></tr>
<tr><td>证件类型</td><td><asp:DropDownList id="drpzjlx" runat="server"></asp:DropDownList></td><td>身份证号</td><td><asp:TextBox id="txtsfzh" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="droyx" runat="server" AutoPostBack="True"></asp:DropDownList></td><td>专业</td><td><asp:DropDownList id="drozy" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
</table>
<table><tr id="xkml" runat="server"><td>学科门类</td><td><asp:TextBox id="lblml" runat="server" ReadOnly="True" /></td><td>一级学科</td><td><asp:TextBox id="lblyjxk" runat="server" ReadOnly="True" /></td></tr></table>
<table>
<tr><td>导师编号</td><td><asp:TextBox id="txtdsbh" runat="server" /></td><td>导师</td><td><asp:TextBox id="txtdsxm" runat="server" ReadOnly="True" /> <asp:DropDownList id="drods" runat="server"></asp:DropDownList></td></tr>
<tr><td>研究方向</td><td><asp:TextBox id="txtyjfx" runat="server" /></td><td>学生类别</td><td><asp:DropDownList id="droxslb" runat="server"></asp:DropDownList></td></tr>
<tr><td>学位类型</td><td><asp:DropDownList id="droxwlx" runat="server"></asp:DropDownList></td><td>入学来源</td><td><asp:DropDownList id="dropylb" runat="server"></asp:DropDownList></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="drpmz" runat="server"></asp:DropDownList></td><td>政治面貌</td><td><asp:DropDownList id="drpzzmm" runat="server"></asp:DropDownList> <igtxt:WebDateTimeEdit id="txtrdrq" runat="server" /></td></tr>
<tr><td>婚姻状况</td><td><asp:DropDownList id="drphyzk" runat="server"></asp:DropDownList></td><td>国别</td><td><asp:DropDownList id="drpgb" runat="server"></asp:DropDownList></td></tr>
<tr><td>籍贯</td><td><asp:TextBox id="txtjg" runat="server" /></td><td>行政区划</td><td><asp:DropDownList id="droxzqh" runat="server"></asp:DropDownList></td></tr>
<tr><td><asp:Label id="lblygzdw" runat="server">原工作单位</asp:Label></td><td><asp:TextBox id="txtygzdw" runat="server" /></td><td>单位地址</td><td><asp:TextBox id="txtygzdwdz" runat="server" /></td></tr>
<tr><td>学籍状态</td><td><asp:Label id="status" runat="server" /></td><td>备注</td><td><asp:TextBox id="txtBZ" runat="server" /></td></tr>
</table>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存并退出" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="Lbzcd" runat="server" AlternateText="离校" CausesValidation="False" />
<asp:ImageButton id="LBzzx" runat="server" AlternateText="在校" CausesValidation="False" />
<asp:LinkButton id="Lbzcd1" runat="server" Visible="False">离校</asp:LinkButton>
<asp:LinkButton id="LBzzx1" runat="server" Visible="False">在校</asp:LinkButton>
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
