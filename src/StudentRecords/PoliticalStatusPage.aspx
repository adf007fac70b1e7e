<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.PoliticalStatusPage" %>
<html><head><title>政治面貌修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="txtxh" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblxm" runat="server" /> <asp:Label id="lblcj" runat="server" /><asp:Label id="lblcjv" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="政治面貌"><ItemTemplate><asp:Label id="lblzzmm" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "zzmmm") %>' /><asp:DropDownList id="drozzmm" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
