<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.brirezo.msgqx" %>
<html><head><title>短消息权限</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<h4>学生可发给</h4>
<asp:CheckBox id="ckbsdxs1" runat="server" Text="导师" /> <asp:CheckBox id="ckbbyxxs1" runat="server" Text="本院系学生" /> <asp:CheckBox id="ckbbyxjs1" runat="server" Text="本院系教工" /> <asp:CheckBox id="ckbqtyxxs1" runat="server" Text="其他院系学生" /> <asp:CheckBox id="ckbqtyxjs1" runat="server" Text="其他院系教工" />
<h4>教工可发给</h4>
<asp:CheckBox id="ckbssdshbzyxs2" runat="server" Text="所带学生" /> <asp:CheckBox id="ckbbyxxs2" runat="server" Text="本院系学生" /> <asp:CheckBox id="ckbbyxjs2" runat="server" Text="本院系教工" /> <asp:CheckBox id="ckbqtyxxs2" runat="server" Text="其他院系学生" /> <asp:CheckBox id="ckbqtyxjs2" runat="server" Text="其他院系教工" /> <asp:CheckBox id="ckbnj" runat="server" Text="按年级" />
</form>
</body></html>
