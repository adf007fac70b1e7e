<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xggl.AssociationPage" %>
<html><head><title>学生社团管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
社团名称 <asp:TextBox id="AssociationNameBox" runat="server" /> 挂靠院系部门 <asp:TextBox id="SupervisorDeptBox" runat="server" /> 成立年份 <asp:DropDownList id="YearDropDown" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:HyperLinkColumn HeaderText="社团名称" DataTextField="stmc" DataNavigateUrlField="id" DataNavigateUrlFormatString="xsstglinfo.aspx?studentid={0}" />
<asp:BoundColumn DataField="fzrxm" HeaderText="负责人" />
<asp:BoundColumn DataField="gkyxbm" HeaderText="挂靠院系部门" />
<asp:BoundColumn DataField="clsj" HeaderText="成立时间" />
<asp:BoundColumn DataField="hyrs" HeaderText="会员人数" />
<asp:HyperLinkColumn Text="成员" DataNavigateUrlField="id" DataNavigateUrlFormatString="xsstglcyInfo.aspx?studentid={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
