<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwhtljgSearch" %>
<html><head><title>校学位委员会讨论结果查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位委员会:<asp:DropDownList id="drpxwhdm" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="droxwlx" runat="server" AutoPostBack="True" />
年度:<asp:DropDownList id="drpnf" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="drppc" runat="server" AutoPostBack="True" />
<asp:RadioButton id="rdotg" runat="server" GroupName="tg" Text="通过" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdowtg" runat="server" GroupName="tg" Text="未通过" AutoPostBack="True" />
应到人数:<asp:Label id="lblydrs" runat="server" /> 出席人数:<asp:TextBox id="txtcxrs" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="ndpc" HeaderText="年度批次" />
<asp:BoundColumn DataField="xwhcxrs" HeaderText="出席" />
<asp:BoundColumn DataField="xwhtyrs" HeaderText="同意" />
<asp:BoundColumn DataField="xwhbtyrs" HeaderText="不同意" />
<asp:BoundColumn DataField="xwhqqrs" HeaderText="弃权" />
<asp:BoundColumn DataField="xwhbjjg" HeaderText="表决结果" />
<asp:TemplateColumn HeaderText="退回"><ItemTemplate><asp:LinkButton id="lnkDel" runat="server" CommandName="Delete" OnClientClick="return confirm('确定退回该学生?');">退回</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
