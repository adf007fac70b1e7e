<%@ Page Language="C#" AutoEventWireup="false" Inherits="EAS.Degree.SubcommitteeDiscussionPage" %>
<html><head><title>分委员会讨论学生清单</title></head>
<body>
<form id="Form1" method="post" runat="server">
分委员会 <asp:DropDownList id="DegreeCommitteeList" runat="server" /> 学位类型 <asp:DropDownList id="DegreeTypeList" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
<asp:TextBox id="ValueTextBox" runat="server" Visible="False" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Button id="GenerateButton" runat="server" Text="转入讨论" /> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xwhmc" HeaderText="分委员会" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="zt" HeaderText="状态" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
