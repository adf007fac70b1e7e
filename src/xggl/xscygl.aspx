<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xggl.xscygl" %>
<html><head><title>学生创业管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
团队(公司)名称 <asp:TextBox id="txttdgsmc" runat="server" /> 挂靠院系部门 <asp:TextBox id="txtgkyxmb" runat="server" /> 创建年份 <asp:DropDownList id="drpcjnf" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:HyperLinkColumn HeaderText="团队(公司)名称" DataTextField="tdgsmc" DataNavigateUrlField="id" DataNavigateUrlFormatString="xscyglInfo.aspx?studentid={0}" />
<asp:BoundColumn DataField="fzrxm" HeaderText="负责人" />
<asp:BoundColumn DataField="gkyxbm" HeaderText="挂靠院系部门" />
<asp:BoundColumn DataField="cjsj" HeaderText="创建时间" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
<asp:BoundColumn DataField="zcd" HeaderText="注册地" />
<asp:HyperLinkColumn Text="成员" DataNavigateUrlField="id" DataNavigateUrlFormatString="xscyglcyInfo.aspx?studentid={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
