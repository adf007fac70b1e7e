<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkxm" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>重点学科项目</title></head>
<body>
<form id="Form1" method="post" runat="server">
重点学科:<asp:DropDownList id="drpzdxk" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="id">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="xmpzh" HeaderText="项目批准号" />
<asp:BoundColumn DataField="xmmc" HeaderText="项目名称" />
<asp:BoundColumn DataField="xmfzr" HeaderText="项目负责人" />
<asp:BoundColumn DataField="fzrszdw" HeaderText="负责人所在单位" />
<asp:TemplateColumn HeaderText="起止年月"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"qsn") %>.<%# DataBinder.Eval(Container.DataItem,"qsy") %>-<%# DataBinder.Eval(Container.DataItem,"zzn") %>.<%# DataBinder.Eval(Container.DataItem,"zzy") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xmzjf" HeaderText="项目总经费" />
<asp:BoundColumn DataField="sfjt" HeaderText="是否结题" />
<asp:TemplateColumn HeaderText="结题年月"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"jtn") %>.<%# DataBinder.Eval(Container.DataItem,"jty") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
