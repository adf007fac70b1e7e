<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.GroupManagement.dzb_xhadd" %>
<html><head><title>党支部学生分配</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系 <asp:CheckBoxList id="chkSel" runat="server" RepeatDirection="Horizontal" />
年级 <asp:DropDownList id="drpnj" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
学生类别 <asp:DropDownList id="drpxsfl" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
学号 <asp:TextBox id="txtxh" runat="server" /> 姓名 <asp:TextBox id="txtxm" runat="server" /> <asp:TextBox id="txtfpxh" runat="server" Visible="False" />
<input id="Image2" type="image" alt="查询" runat="server" /><br>
党支部 <asp:DropDownList id="drpdzb" runat="server" /> <input id="Image1" type="image" alt="分配" runat="server" />
<asp:CheckBox id="chkSelitem" runat="server" AutoPostBack="True" Text="全选" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
