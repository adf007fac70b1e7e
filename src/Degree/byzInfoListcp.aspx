<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.byzInfoListcp" %>
<html><head><title>学位证号重排</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="drpnf" runat="server" AutoPostBack="True" /> 批次:<asp:DropDownList id="dropc" runat="server" />
学位类型:<asp:DropDownList id="droXWLX" runat="server" />
授学位日期:<asp:TextBox id="txtBYSJ" runat="server" /> 起始序号:<asp:TextBox id="txtzh" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" />
起始学位证号:<asp:TextBox id="txtxwzh" runat="server" />
<asp:Button id="Button1" runat="server" Text="重新编排" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="学位证号"><ItemTemplate><asp:TextBox id="txtxwzh" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "xwzh") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
