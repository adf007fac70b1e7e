<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions2.cjSearch" %>
<html><head><title>入学考试成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="PanLogin" runat="server">
考生编号:<asp:TextBox id="txtksbh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtksbh" ErrorMessage="请输入考生编号" Display="None" />
证件号码:<asp:TextBox id="txtzjhm" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtzjhm" ErrorMessage="请输入证件号码" Display="None" />
<asp:ImageButton id="btnLogin" runat="server" AlternateText="查询" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
</asp:Panel>
<asp:Panel id="PanNr" runat="server">
<table>
<tr><td>考生编号</td><td><asp:Label id="lblksbh" runat="server" /></td><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td><td>专业</td><td><asp:Label id="lblzy" runat="server" /></td></tr>
<tr><td>政治理论</td><td><asp:Label id="lblzzll" runat="server" /></td><td>外国语</td><td><asp:Label id="lblwgy" runat="server" /></td><td>业务课一</td><td><asp:Label id="lblywk1" runat="server" /></td></tr>
<tr><td>业务课二</td><td><asp:Label id="lblywk2" runat="server" /></td><td>总分</td><td><asp:Label id="lblzf" runat="server" /></td><td>报名人数</td><td><asp:Label id="lblbmrs" runat="server" /></td></tr>
<tr><td>专业排名</td><td><asp:Label id="lblzypm" runat="server" /></td><td>是否录取</td><td><asp:Label id="lblsflq" runat="server" /></td><td>录取类别</td><td><asp:Label id="lbllqlb" runat="server" /></td></tr>
<tr><td>通知书寄送地址</td><td colspan="5"><asp:Label id="Label1" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">关闭</asp:LinkButton>
</form>
</body></html>
