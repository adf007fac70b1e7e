<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.PublishedArticleList" %>
<html><head><title>发表文章清单</title></head>
<body>
<form id="Form1" method="post" runat="server">
分委员会:<asp:DropDownList id="CommitteeList" runat="server" AutoPostBack="True" />
年度:<asp:DropDownList id="YearList" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="BatchList" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="DegreeTypeList" runat="server" AutoPostBack="True" /><br>
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="XmValueBox" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server" Visible="False" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="lwmc" HeaderText="论文名称" SortExpression="lwmc" />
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
