<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.jsbh_dsbh_wh" %>
<html><head><title>教师对应导师编号维护</title></head>
<body><form id="Form1" method="post" runat="server">
<b>教师对应导师编号维护</b> <asp:Label id="lblNum" runat="server" /><br>
院系:<asp:DropDownList id="drpyx" runat="server" /> 编号或姓名:<asp:TextBox id="txtSearch" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server" Visible="False">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="jsbh" HeaderText="教师编号" />
<asp:BoundColumn DataField="jsxm" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="导师编号"><ItemTemplate><asp:TextBox id="txtdsbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dsbh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="dsxm" HeaderText="导师姓名" />
<asp:TemplateColumn HeaderText="保存"><ItemTemplate><asp:LinkButton id="lnkSave" runat="server" CommandName="Update">保存</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
