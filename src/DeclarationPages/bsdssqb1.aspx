<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bsdssqb1" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<html><head><title>博士生指导教师申请表</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="bsdssqbTab1" runat="server" />
<b>博士生指导教师申请表 基本信息</b>
<table>
<tr><td>用户代码</td><td><asp:TextBox id="txtYHDM" runat="server" /></td><td>姓名</td><td><asp:TextBox id="txtXM" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="drpyx" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="drpyx" ErrorMessage="请选择院系">*</asp:RequiredFieldValidator></td>
<td>性别</td><td><asp:DropDownList id="droXB" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>一级学科</td><td><asp:DropDownList id="drpyjxk" runat="server" AutoPostBack="True" /></td><td>二级学科</td><td><asp:DropDownList id="drpejxk" runat="server" /></td></tr>
<tr><td>申请学科专业</td><td><asp:DropDownList id="drpsqxkzy" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="drpsqxkzy" ErrorMessage="请选择申请学科专业">*</asp:RequiredFieldValidator></td>
<td>身份证号</td><td><asp:TextBox id="txtSFZH" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="txtSFZH" ErrorMessage="请输入身份证号">*</asp:RequiredFieldValidator></td></tr>
<tr><td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtCSNYR" runat="server" /></td><td>民族</td><td><asp:DropDownList id="droMZ" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="droZZMMM" runat="server" /></td><td>籍贯</td><td><asp:TextBox id="txtJG" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="txtJG" ErrorMessage="请输入籍贯">*</asp:RequiredFieldValidator></td></tr>
<tr><td>单位电话</td><td><asp:TextBox id="txtDWDH" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="txtDWDH" ErrorMessage="请输入单位电话">*</asp:RequiredFieldValidator></td>
<td>住宅电话</td><td><asp:TextBox id="txtZZDH" runat="server" /></td></tr>
<tr><td>专业技术职务</td><td><asp:DropDownList id="txtZYJSZW" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator7" runat="server" ControlToValidate="txtZYJSZW" ErrorMessage="请选择专业技术职务">*</asp:RequiredFieldValidator></td>
<td>定职时间</td><td><igtxt:WebDateTimeEdit id="txtDZSJ" runat="server" /></td></tr>
<tr><td>行政职务</td><td><asp:DropDownList id="drpxzzw" runat="server" /></td><td>最高学位</td><td><asp:DropDownList id="droZGXW" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator8" runat="server" ControlToValidate="droZGXW" ErrorMessage="请选择最高学位">*</asp:RequiredFieldValidator></td></tr>
<tr><td>获得时间</td><td><igtxt:WebDateTimeEdit id="txtHDSJ" runat="server" /></td><td>授予单位</td><td><asp:TextBox id="txtSYDW" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator9" runat="server" ControlToValidate="txtSYDW" ErrorMessage="请输入授予单位">*</asp:RequiredFieldValidator></td></tr>
<tr><td>最后学历</td><td><asp:TextBox id="txtZHXL" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator10" runat="server" ControlToValidate="txtZHXL" ErrorMessage="请输入最后学历">*</asp:RequiredFieldValidator></td>
<td>E-mail</td><td><asp:TextBox id="txtEMAIL" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtEMAIL" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail 格式不对">*</asp:RegularExpressionValidator></td></tr>
<tr><td>主要研究方向</td><td colspan="3"><asp:TextBox id="txtZYJFX" runat="server" TextMode="MultiLine" Columns="60" /><asp:RequiredFieldValidator id="RequiredFieldValidator11" runat="server" ControlToValidate="txtZYJFX" ErrorMessage="请输入主要研究方向">*</asp:RequiredFieldValidator></td></tr>
<tr><td>参加学术团体</td><td colspan="3"><asp:TextBox id="txtCJXSTT" runat="server" TextMode="MultiLine" Columns="60" /></td></tr>
<tr><td>学科组成</td><td colspan="3"><asp:TextBox id="txtxkzc" runat="server" TextMode="MultiLine" Columns="60" /></td></tr>
<tr><td>申请日期</td><td><igtxt:WebDateTimeEdit id="txtSQRQ" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator12" runat="server" ControlToValidate="txtXM" ErrorMessage="姓名为空" Enabled="False">*</asp:RequiredFieldValidator><asp:RequiredFieldValidator id="RequiredFieldValidator13" runat="server" ControlToValidate="txtYHDM" ErrorMessage="用户代码为空" Enabled="False">*</asp:RequiredFieldValidator></td></tr>
</table>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存继续" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存退出" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="退出" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form></body></html>
