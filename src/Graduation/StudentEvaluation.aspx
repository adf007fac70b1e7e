<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.StudentEvaluation" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>学生综合测评录入</title>
<script type="text/javascript">function ItemNumKeyPress() { var k = event.keyCode; if ((k < 48 || k > 57) && k != 46) event.returnValue = false; }</script></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="txtBxh" runat="server" />至<asp:TextBox id="txtExh" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="cmdRefresh" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="德育一"><ItemTemplate><asp:TextBox id="txtdyf1" runat="server" Width="40" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="德育二"><ItemTemplate><asp:TextBox id="txtdyf2" runat="server" Width="40" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="智育一"><ItemTemplate><asp:TextBox id="zyf1" runat="server" Width="40" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="智育二"><ItemTemplate><asp:TextBox id="zyf2" runat="server" Width="40" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="体育"><ItemTemplate><asp:TextBox id="tyf" runat="server" Width="40" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="社会活动一"><ItemTemplate><asp:TextBox id="shhdf1" runat="server" Width="40" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="社会活动二"><ItemTemplate><asp:TextBox id="shhdf2" runat="server" Width="40" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="zhdf" HeaderText="综合得分" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
