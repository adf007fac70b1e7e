<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.dadjgl" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>档案登记管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="rdofdx" runat="server" GroupName="pylb" Text="非定向" AutoPostBack="True" />
<asp:RadioButton id="rdodx" runat="server" GroupName="pylb" Text="定向、委培" AutoPostBack="True" /><br>
<asp:RadioButton id="rdow" runat="server" GroupName="zt" Text="未登记" AutoPostBack="True" />
<asp:RadioButton id="rdoy" runat="server" GroupName="zt" Text="已登记" AutoPostBack="True" />
<asp:RadioButton id="rdowtj" runat="server" GroupName="zt" Text="未提交" AutoPostBack="True" />
<asp:RadioButton id="rdotj" runat="server" GroupName="zt" Text="已提交" AutoPostBack="True" /><br>
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br>
<uc1:SeachSel id="SeachSel1" runat="server" /> <uc1:SeachSel id="SeachSel2" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton>
<asp:Button id="Button1" runat="server" Text="档案登记" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" AllowSorting="True">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="pylb" HeaderText="培养类别" />
<asp:BoundColumn DataField="tjsj" HeaderText="提交时间" />
<asp:BoundColumn DataField="byrq" HeaderText="毕业日期" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
