<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.fwhtlclcx" %>
<html><head><title>分委员会讨论结果查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位分委员会:<asp:DropDownList id="drpxwhdm" runat="server" />
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxmvalue" runat="server" />
<asp:RadioButtonList id="droshjg" runat="server" AutoPostBack="True" RepeatDirection="Horizontal"><asp:ListItem Value="" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">通过</asp:ListItem><asp:ListItem Value="0">未通过</asp:ListItem></asp:RadioButtonList>
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="shjg" HeaderText="审核结果" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
