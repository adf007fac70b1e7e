<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GpaQueryPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学位课平均绩点查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchNj id="SearchNj1" runat="server" /> <uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchStudentCategory id="StudentTypeSearch" runat="server" />
学号:<asp:TextBox id="StudentIdTextBox" runat="server" Width="90" /> <input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="jd" HeaderText="学位课平均绩点" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
