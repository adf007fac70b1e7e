<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.GroupManagement.xsdtxxlredit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生党团信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" ReadOnly="True" /></td><td>性别</td><td><asp:TextBox id="txtxb" runat="server" ReadOnly="True" /></td><td>出生日期</td><td><asp:TextBox id="txtcsrq" runat="server" ReadOnly="True" /></td></tr>
<tr><td>民族</td><td><asp:TextBox id="txtmz" runat="server" ReadOnly="True" /></td><td>学历</td><td><asp:TextBox id="txtxl" runat="server" ReadOnly="True" /></td><td>政治面貌</td><td><asp:TextBox id="txtzzmm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>组织单位</td><td><asp:DropDownList id="drpzzdw" runat="server" /></td><td>籍贯</td><td colspan="3"><asp:DropDownList id="drpjg" runat="server" AutoPostBack="True" /> <asp:DropDownList id="drpjg1" runat="server" /></td></tr>
<tr><td>参加工作时间</td><td><igtxt:WebDateTimeEdit id="txtgzsj" runat="server" /></td><td>申请入党时间</td><td><igtxt:WebDateTimeEdit id="txtsqsj" runat="server" /></td><td>培养人</td><td><asp:TextBox id="txtpyr" runat="server" /></td></tr>
<tr><td>培养时间</td><td><igtxt:WebDateTimeEdit id="txtpysj" runat="server" /></td><td>积极分子时间</td><td><igtxt:WebDateTimeEdit id="txtjhfzsj" runat="server" /></td><td>入党时间</td><td><igtxt:WebDateTimeEdit id="txtrdsj" runat="server" /></td></tr>
<tr><td>转正时间</td><td><igtxt:WebDateTimeEdit id="txtzzsj" runat="server" /></td><td>备注</td><td colspan="3"><asp:TextBox id="txtbz1" runat="server" /> <asp:TextBox id="txtbz2" runat="server" /> <asp:TextBox id="txtbz3" runat="server" /></td></tr>
</table>
<asp:CheckBoxList id="chkxslb" runat="server" Visible="False" /><asp:TextBox id="txtsshy" runat="server" Visible="False" /><asp:TextBox id="txtdwsx" runat="server" Visible="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="xsdtxxlrlist.aspx">返回</asp:HyperLink>
</form>
</body></html>
