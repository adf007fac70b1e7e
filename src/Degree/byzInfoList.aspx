<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.byzInfoList" %>
<html><head><title>学位证号编排</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="drpnf" runat="server" AutoPostBack="True" /> 批次:<asp:DropDownList id="dropc" runat="server" />
学位类型:<asp:DropDownList id="droXWLX" runat="server" />
<input id="Image1" type="image" alt="查询" runat="server" />
授学位日期:<asp:TextBox id="txtBYSJ" runat="server" /> 起始学位证号:<asp:TextBox id="txtxwzh" runat="server" />
<asp:Button id="Button2" runat="server" Text="自动编排" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="学位证号"><ItemTemplate><asp:TextBox id="txtxwzh" runat="server" ReadOnly="True" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">分配</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
