<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkxm_view" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>重点学科项目</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xmpzh" HeaderText="项目批准号" />
<asp:BoundColumn DataField="xmmc" HeaderText="项目名称" />
<asp:BoundColumn DataField="xmfzr" HeaderText="项目负责人" />
<asp:BoundColumn DataField="fzrszdw" HeaderText="负责人所在单位" />
<asp:TemplateColumn HeaderText="起止年月"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"qsn") %>.<%# DataBinder.Eval(Container.DataItem,"qsy") %>-<%# DataBinder.Eval(Container.DataItem,"zzn") %>.<%# DataBinder.Eval(Container.DataItem,"zzy") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xmzjf" HeaderText="项目总经费" />
<asp:BoundColumn DataField="sfjt" HeaderText="是否结题" />
<asp:TemplateColumn HeaderText="结题年月"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"jtn") %>.<%# DataBinder.Eval(Container.DataItem,"jty") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xmdkqk" HeaderText="项目到款情况" />
<asp:BoundColumn DataField="xmzcy" HeaderText="项目组成人员" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" Visible="False" />
</form>
</body></html>
