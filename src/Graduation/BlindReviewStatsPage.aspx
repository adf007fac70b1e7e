<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.BlindReviewStatsPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>学位论文盲审情况统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="ScoreTitleLabel" runat="server">学位论文盲审情况统计</asp:Label> <asp:Label id="ScoreLabel" runat="server" />
<asp:RadioButton id="DegreeTypeRadio1" runat="server" GroupName="xsfl" Text="学历硕士" Checked="True" AutoPostBack="True" /><asp:RadioButton id="DegreeTypeRadio3" runat="server" GroupName="xsfl" Text="学历博士" AutoPostBack="True" /><asp:RadioButton id="DegreeTypeRadio2" runat="server" GroupName="xsfl" Text="非学历硕士" AutoPostBack="True" />
年度:<asp:DropDownList id="YearDropDown" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" />
年级:<asp:DropDownList id="GradeDropDown" runat="server" AutoPostBack="True" />
<uc1:SearchYxZy id="SearchYxZy1" runat="server" Visible="False" /><uc1:SearchNj id="SearchNj1" runat="server" Visible="False" /><asp:TextBox id="StudentIdTextBox" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系代码" />
<asp:BoundColumn DataField="ssrs" HeaderText="送审人数" />
<asp:BoundColumn DataField="sslws" HeaderText="送审论文数" />
<asp:BoundColumn DataField="fhs" HeaderText="已返回" />
<asp:BoundColumn DataField="tyds" HeaderText="同意答辩" />
<asp:BoundColumn DataField="btyds" HeaderText="不同意答辩" />
<asp:BoundColumn DataField="zcsss" HeaderText="再次送审" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
