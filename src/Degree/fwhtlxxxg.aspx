<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.CommitteeStudentListPage" %>
<html><head><title>分委员会讨论学生清单</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位分委员会:<asp:DropDownList id="drpxwhdm" runat="server" />
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxmvalue" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="xwhmc" HeaderText="分委员会" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
