<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.jxsinfo" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>进修生信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">进修生信息</asp:Label>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>院系</td><td><asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /></td><td>班级</td><td><asp:DropDownList id="drpbj" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtxh" ErrorMessage="请输入学号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtxm" ErrorMessage="请输入姓名" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="drpxb" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList></td><td>身份证号</td><td><asp:TextBox id="txtsfzh" runat="server" /></td></tr>
<tr><td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtcsrq" ErrorMessage="请输入出生日期" Display="Dynamic">*</asp:RequiredFieldValidator></td><td>入学日期</td><td><igtxt:WebDateTimeEdit id="txtrxrq" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:DropDownList id="drpzy" runat="server" /></td><td>籍贯</td><td><asp:TextBox id="txtjg" runat="server" /></td></tr>
<tr><td>联系电话</td><td><asp:TextBox id="txtlxdh" runat="server" /></td><td>工作单位</td><td><asp:TextBox id="txtgzdw" runat="server" /></td></tr>
<tr><td>通讯地址</td><td><asp:TextBox id="txttxdz" runat="server" /></td><td>邮政编码</td><td><asp:TextBox id="txtyzbm" runat="server" /></td></tr>
<tr><td>入学前学历</td><td><asp:DropDownList id="drpwhcd" runat="server" /></td><td>预毕业日期</td><td><asp:TextBox id="txtybyrq" runat="server" /></td></tr>
<tr><td>大学毕业院校</td><td><asp:TextBox id="txtdxbyyx" runat="server" /></td><td>大学毕业专业</td><td><asp:TextBox id="txtdxbyzy" runat="server" /></td></tr>
<tr><td>大学毕业时间</td><td><igtxt:WebDateTimeEdit id="txtdxbysj" runat="server" /></td><td>获学士学位时间</td><td><igtxt:WebDateTimeEdit id="txthxsxwsj" runat="server" /></td></tr>
<tr><td>交费</td><td><asp:CheckBox id="chksfjf1" runat="server" Text="第一学期" /> <asp:CheckBox id="chksfjf2" runat="server" Text="第二学期" /></td>
<td>进修后去向</td><td><asp:DropDownList id="drpjxhqx" runat="server"><asp:ListItem Value=""></asp:ListItem><asp:ListItem Value="1">回原单位</asp:ListItem><asp:ListItem Value="2">攻读学位</asp:ListItem><asp:ListItem Value="3">其他</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>结业证书号</td><td><asp:TextBox id="txtjyzsh" runat="server" /></td><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="lnkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
