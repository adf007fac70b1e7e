<%@ Page Language="C#" AutoEventWireup="false" Inherits="Pyxx.Personal.PublishedPaperRegistrationPrint" %>
<html><head><title>学生发表论文登记表</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号 <asp:Label id="lblxh" runat="server" /> 姓名 <asp:Label id="lblxm" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="LWMC" HeaderText="论文名称" />
<asp:BoundColumn DataField="KWM" HeaderText="刊物名" />
<asp:BoundColumn DataField="KWJH" HeaderText="卷号" />
<asp:BoundColumn DataField="FBNH" HeaderText="年号" />
<asp:BoundColumn DataField="FBQH" HeaderText="期号" />
<asp:BoundColumn DataField="ZZPM" HeaderText="作者排名" />
<asp:BoundColumn DataField="KSYS" HeaderText="起页" />
<asp:BoundColumn DataField="JSYS" HeaderText="止页" />
<asp:BoundColumn DataField="FBNB" HeaderText="发表类别" />
<asp:BoundColumn DataField="SLQK" HeaderText="收录情况" />
<asp:BoundColumn DataField="fbqk" HeaderText="发表情况" />
<asp:BoundColumn DataField="BZ" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
