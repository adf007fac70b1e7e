<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ComputerExamScoreEntryPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html>
<head><title>计算机考试成绩录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="StudentIdStart" runat="server" />至<asp:TextBox id="StudentIdEnd" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="ScoreLabel" runat="server" /><asp:Label id="ScoreValueLabel" runat="server" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="是否通过"><ItemTemplate><asp:Label id="lblsftg" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sftg") %>' /><asp:DropDownList id="drosftg" runat="server"><asp:ListItem Value="0">未通过</asp:ListItem><asp:ListItem Value="1">通过</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="证书名称"><ItemTemplate><asp:TextBox id="txtZSMC" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zsmc") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
