<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyInfo1" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>导师基本情况</title></head>
<body><form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<table border="1">
<tr><td>导师编号</td><td><asp:TextBox id="txtDSBH" runat="server" /><asp:RequiredFieldValidator id="txtDSBHErr" runat="server" ControlToValidate="txtDSBH" ErrorMessage="请输入导师编号" Display="None" /></td>
<td>姓名</td><td><asp:TextBox id="txtDSXM" runat="server" /><asp:RequiredFieldValidator id="txtDSXMErr" runat="server" ControlToValidate="txtDSXM" ErrorMessage="请输入导师姓名" Display="None" /></td>
<td rowspan="4"><asp:Image id="imgPhoto" runat="server" AlternateText="照片" /><br><input id="file1" type="file" runat="server" /><asp:LinkButton id="LinkButton1" runat="server" CausesValidation="False">上传照片</asp:LinkButton><asp:Label id="Label1" runat="server" Visible="False" /></td></tr>
<tr><td>所在院系</td><td><asp:DropDownList id="txtYXSH" runat="server" /></td><td>性别</td><td><asp:DropDownList id="txtXBM" runat="server" /></td></tr>
<tr><td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtCSRQ" runat="server" /></td><td>身份证号</td><td><asp:TextBox id="txtSFZ" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="txtMZM" runat="server" /></td><td>政治面貌</td><td><asp:DropDownList id="txtZZMMM" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:TextBox id="txtJG" runat="server" /></td><td>职称</td><td><asp:DropDownList id="txtJSZCM" runat="server" /></td><td>职务 <asp:DropDownList id="txtGZZWM" runat="server" /></td></tr>
<tr><td>从事专业</td><td><asp:DropDownList id="txtCSZYM" runat="server" /></td><td>从事专业2</td><td><asp:DropDownList id="txtCSZYM1" runat="server" /></td><td>从事专业3 <asp:DropDownList id="txtCSZYM2" runat="server" /></td></tr>
<tr><td>最高学历</td><td><asp:DropDownList id="txtWHCDM" runat="server" /></td><td>获学历院校</td><td><asp:TextBox id="txtHXLYX" runat="server" /></td><td>获学历时间 <igtxt:WebDateTimeEdit id="txtHXLSJ" runat="server" /></td></tr>
<tr><td>最高学位</td><td><asp:DropDownList id="txtXWM" runat="server" /></td><td>获学位院校</td><td><asp:TextBox id="txtHXWYX" runat="server" /></td><td>获学位时间 <igtxt:WebDateTimeEdit id="txtHXWSJ" runat="server" /></td></tr>
<tr><td>所学专业</td><td><asp:DropDownList id="txtSXZY" runat="server" /></td><td>参加工作年月</td><td><igtxt:WebDateTimeEdit id="txtSGZNY" runat="server" /></td><td>导师类别 <asp:DropDownList id="txtDSLBM" runat="server" /></td></tr>
<tr><td>批准硕导年月</td><td><asp:TextBox id="txtPZSDNY" runat="server" /></td><td>批准博导年月</td><td><asp:TextBox id="txtPZBDNY" runat="server" /></td><td></td></tr>
<tr><td>指导硕士起始年月</td><td><asp:TextBox id="txtZDSSQSNY" runat="server" /></td><td>指导博士起始年月</td><td><asp:TextBox id="txtZDBSQSNY" runat="server" /></td><td></td></tr>
<tr><td>办公电话</td><td><asp:TextBox id="txtDWDH" runat="server" /></td><td>住宅电话</td><td><asp:TextBox id="txtZZDH" runat="server" /></td><td>移动电话 <asp:TextBox id="txtYDDH" runat="server" /></td></tr>
<tr><td>电子邮件</td><td><asp:TextBox id="txtEMAIL" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtEMAIL" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不对" Display="None" /></td>
<td>在岗情况</td><td><asp:DropDownList id="drpzzxx" runat="server"><asp:ListItem Value="1">在岗</asp:ListItem><asp:ListItem Value="2">退休</asp:ListItem><asp:ListItem Value="3">调离</asp:ListItem><asp:ListItem Value="4">出国</asp:ListItem><asp:ListItem Value="5">过世</asp:ListItem><asp:ListItem Value="6">其他</asp:ListItem></asp:DropDownList></td>
<td>是否院士 <asp:DropDownList id="txtSFYS" runat="server" /> <asp:CheckBox id="txtSFCY" runat="server" Text="是否招生" /></td></tr>
<tr><td>研究学科</td><td colspan="2"><asp:DropDownList id="drpyjxk" runat="server" /><asp:TextBox id="txtYJXKDM" runat="server" Visible="False" /></td><td colspan="2"></td></tr>
<tr><td>研究方向</td><td colspan="4"><asp:TextBox id="txtyjfx" runat="server" Columns="60" /></td></tr>
<tr><td>学术兼职</td><td colspan="4"><asp:TextBox id="txtxsjz" runat="server" TextMode="MultiLine" Columns="60" /></td></tr>
<tr><td>备注</td><td colspan="4"><asp:TextBox id="txtBZ" runat="server" TextMode="MultiLine" Columns="60" /></td></tr>
</table>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存退出" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form></body></html>
