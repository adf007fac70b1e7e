<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ssgl.rkjsedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>宿舍信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>宿舍编号</td><td><asp:TextBox id="txtssbh" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtssbh" ErrorMessage="宿舍编号不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>宿舍地址</td><td><asp:TextBox id="txtssdz" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtssdz" ErrorMessage="宿舍地址不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>宿舍楼</td><td><asp:DropDownList id="drpssl" runat="server" /></td></tr>
<tr><td>宿舍类别</td><td><asp:DropDownList id="drpsslb" runat="server" /></td></tr>
<tr><td>宿舍等级</td><td><asp:TextBox id="txtssdj" runat="server" /></td></tr>
<tr><td>费用标准</td><td><asp:TextBox id="txtfybz" runat="server" /></td></tr>
<tr><td>容纳人数</td><td><asp:TextBox id="txtrnrs" runat="server" /></td></tr>
<tr><td>宿舍电话</td><td><asp:TextBox id="txtssdh" runat="server" /></td></tr>
<tr><td>年级</td><td><asp:TextBox id="txtnj" runat="server" /></td></tr>
<tr><td>是否启用</td><td><asp:DropDownList id="drpsfqy" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<igtxt:WebDateTimeEdit id="txtcsrq" runat="server" Visible="False" /><igtxt:WebDateTimeEdit id="txtbysj" runat="server" Visible="False" /><igtxt:WebDateTimeEdit id="txtsxwsj" runat="server" Visible="False" /><igtxt:WebDateTimeEdit id="txthzcsj" runat="server" Visible="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="ssxxwh.aspx">返回</asp:HyperLink>
</form>
</body></html>
