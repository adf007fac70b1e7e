<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.TrainingRecordAddPage" %>
<html><head><title>留学过程信息添加</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:TextBox id="txtid" runat="server" Visible="False" /><asp:TextBox id="txtbt" runat="server" Visible="False" /><asp:TextBox id="txtfbdw" runat="server" Visible="False" />
<asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtBH" ErrorMessage="编号不能为空" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtXM" ErrorMessage="姓名不能为空" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtKTMC" ErrorMessage="课题名称不能为空" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtfbrq" ErrorMessage="时间不能为空" Display="None" />
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>编号</td><td><asp:TextBox id="txtBH" runat="server" /></td><td>姓名</td><td><asp:TextBox id="txtXM" runat="server" /></td></tr>
<tr><td>单位</td><td><asp:TextBox id="txtDW" runat="server" /></td><td>类别</td><td><asp:TextBox id="txtLXLB" runat="server" /></td></tr>
<tr><td>课题名称</td><td colspan="3"><asp:TextBox id="txtKTMC" runat="server" /></td></tr>
<tr><td>时间</td><td><asp:TextBox id="txtfbrq" runat="server" /></td><td>截止日期</td><td><asp:TextBox id="txtJZRQ" runat="server" /></td></tr>
<tr><td>附件</td><td colspan="3"><input id="filefj" type="file" runat="server" /></td></tr>
</table>
<asp:Label id="lblmsage" runat="server" ForeColor="Red" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="RecordListPage.aspx">返回</asp:HyperLink>
</form>
</body></html>
