<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dsyz" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>导师延招</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师延招</b><br>
<uc1:SearchYx id="SearchYx1" runat="server" /> 导师编号或姓名:<asp:TextBox id="txtdsinfo" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="sxzy" HeaderText="所学专业" />
<asp:TemplateColumn HeaderText="延招次数"><ItemTemplate><asp:TextBox id="txtyzcs" runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "yzcs") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="延招日期"><ItemTemplate><asp:TextBox id="txtyzrq" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "yzrq") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="lnkYz" runat="server" CommandName="Update">延招</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form></body></html>
