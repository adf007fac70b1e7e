<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.SubcommitteeDiscussionListPage" %>
<html><head><title>分委会讨论名单生成</title></head>
<body>
<form id="Form1" method="post" runat="server">
分委员会:<asp:DropDownList id="DegreeCommitteeList" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="DegreeTypeList" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<br />讨论年度:<asp:DropDownList id="YearList" runat="server" /><asp:TextBox id="YearTextBox" runat="server" Visible="False" />
批次:<asp:DropDownList id="BatchList" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList>
<input id="GenerateImage" type="image" alt="生成名单" runat="server" />
<input id="CancelImage" type="image" alt="取消名单" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="ndpc" HeaderText="讨论年度批次" />
<asp:BoundColumn DataField="jg" HeaderText="讨论情况" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
