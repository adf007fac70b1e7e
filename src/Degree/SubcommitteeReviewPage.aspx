<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.SubcommitteeReviewPage" %>
<html><head><title>分委会讨论结果</title></head>
<body>
<form id="Form1" method="post" runat="server">
分委员会:<asp:DropDownList id="DegreeDropDown" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="DegreeTypeDropDown" runat="server" AutoPostBack="True" />
年度:<asp:DropDownList id="YearDropDown" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="BatchDropDown" runat="server" AutoPostBack="True" />
<asp:RadioButtonList id="droshjg" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">通过</asp:ListItem><asp:ListItem Value="0">未通过</asp:ListItem></asp:RadioButtonList>
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="ndpc" HeaderText="年度批次" />
<asp:BoundColumn DataField="shjg" HeaderText="讨论结果" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">打回</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
