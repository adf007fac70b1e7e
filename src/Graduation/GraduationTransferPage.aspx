<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.GraduationTransferPage" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>结业生处理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br />
<uc1:SeachSel id="SeachSel1" runat="server" /><br /><uc1:SeachSel id="SeachSel2" runat="server" /><br />
<uc1:SeachSel id="SeachSel3" runat="server" /><br /><uc1:SeachSel id="SeachSel4" runat="server" />
<asp:RadioButton id="radioInSchool" runat="server" GroupName="zt" Text="在校生" Checked="True" AutoPostBack="True" /><asp:RadioButton id="rdocds" runat="server" GroupName="zt" Text="结业(离校)生" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="LinkButton2" runat="server">转为结业生</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh" AllowPaging="True" PageSize="10">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="xslbmc" HeaderText="学生类别" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:TemplateColumn HeaderText="结业证号"><ItemTemplate><asp:TextBox id="txtjyzh" runat="server" /> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">结业</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="撤销"><ItemTemplate><asp:LinkButton id="LinkButton3" runat="server" CommandName="Delete">恢复在校</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
