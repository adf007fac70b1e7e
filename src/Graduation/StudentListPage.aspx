<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.StudentListPage" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>在校生转为毕业生</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br />
<uc1:SeachSel id="SeachSel1" runat="server" /><br /><uc1:SeachSel id="SeachSel2" runat="server" /><br />
<uc1:SeachSel id="SeachSel3" runat="server" /><br /><uc1:SeachSel id="SeachSel4" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="LinkButton2" runat="server">转为毕业生</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="xslbmc" HeaderText="学生类别" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:CheckBox id="chkSel" runat="server" AutoPostBack="True" Text="全选" />
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
