<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.changeds" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<html><head><title>导师变更</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButtonList id="Radiobuttonlist2" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">学历生</asp:ListItem><asp:ListItem Value="2">专业学位研究生</asp:ListItem><asp:ListItem Value="3">同等学力人员</asp:ListItem></asp:RadioButtonList><br>
<uc1:SearchYx id="SearchYx1" runat="server" /><br>
<uc1:SeachSel id="SeachSel1" runat="server" /> <uc1:SeachSel id="SeachSel2" runat="server" /><br>
<uc1:SeachSel id="SeachSel3" runat="server" /> <uc1:SeachSel id="SeachSel4" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="changedsView.aspx" Target="_blank">变更记录</asp:HyperLink>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
新导师编号:<asp:TextBox id="txtdsbh" runat="server" /> 新导师:<asp:TextBox id="txtdsxm" runat="server" /> 备注:<asp:TextBox id="TextBox1" runat="server" />
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="更改导师" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
