<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xslwkgllist" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生论文浏览</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DataList id="dgData" runat="server"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xh") %> <%# DataBinder.Eval(Container.DataItem, "lwmc") %></ItemTemplate></asp:DataList>
<webdiyer:AspNetPager id="pager" runat="server" />
<asp:Label id="lblPageCount" runat="server" /> <asp:Label id="lblCurrentPage" runat="server" /> <asp:Label id="lblRecordCount" runat="server" />
<asp:LinkButton id="lbnPrevPage" runat="server">上一篇</asp:LinkButton> <asp:LinkButton id="lbnNextPage" runat="server">下一篇</asp:LinkButton>
<asp:LinkButton id="LinkButton1" runat="server">返回</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">退出</asp:HyperLink>
</form>
</body></html>
