<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ThesisScorePage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>盲审论文成绩录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" Visible="False" /><uc1:SearchNj id="SearchNj1" runat="server" Visible="False" />
学号或送审论文编号:<asp:TextBox id="txtSearchInfo" runat="server" />
<asp:TextBox id="txtxh" runat="server" Visible="False" /><asp:Label id="lblcjv" runat="server" /><asp:Label id="lblcj" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="wslwbh" HeaderText="送审论文编号" />
<asp:BoundColumn DataField="wsdwmc" HeaderText="送审单位" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "wslwcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="评审意见"><ItemTemplate><asp:DropDownList id="drpdbjl" runat="server" AutoPostBack="True"><asp:ListItem Value="1">同意答辩</asp:ListItem><asp:ListItem Value="2">小修后送审</asp:ListItem><asp:ListItem Value="3">大修后送审</asp:ListItem><asp:ListItem Value="0">不同意答辩</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="再次送审"><ItemTemplate><asp:CheckBox id="chkecss" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="sftydb" Visible="False" />
<asp:BoundColumn DataField="sfzcss" Visible="False" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSave" runat="server" CommandName="Update">保存</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
