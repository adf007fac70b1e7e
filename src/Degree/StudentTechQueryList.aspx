<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.StudentTechQueryList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生科技成果列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DataList id="dgData" runat="server">
<HeaderTemplate>学号 姓名 成果名称 获奖时间 排名 是否获专利</HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xh") %> <%# DataBinder.Eval(Container.DataItem, "xm") %> <%# DataBinder.Eval(Container.DataItem, "cgmc") %> <%# DataBinder.Eval(Container.DataItem, "hjsj", "{0:yyyy-MM-dd}") %> <%# DataBinder.Eval(Container.DataItem, "pm") %> <%# ReturnValue(DataBinder.Eval(Container.DataItem, "sfhzl").ToString()) %></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager id="pager" runat="server" PageSize="20" />
<asp:Label id="lblRecordCount" runat="server" /> <asp:Label id="lblCurrentPage" runat="server" /> <asp:Label id="lblPageCount" runat="server" />
<asp:LinkButton id="lbnPrevPage" runat="server">上一页</asp:LinkButton> <asp:LinkButton id="lbnNextPage" runat="server">下一页</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
