<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.PublishedArticleListPrint" %>
<html><head><title>发表文章清单打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server" /> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="lwmc" HeaderText="论文名称" />
<asp:BoundColumn DataField="kwm" HeaderText="刊物名" />
<asp:BoundColumn DataField="fbnh" HeaderText="年号" />
<asp:BoundColumn DataField="fbqh" HeaderText="期号" />
<asp:BoundColumn DataField="FBNB" HeaderText="发表类别" />
<asp:BoundColumn DataField="fbqk" HeaderText="发表情况" />
<asp:BoundColumn DataField="slqk" HeaderText="收录情况" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
