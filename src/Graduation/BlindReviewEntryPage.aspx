<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.BlindReviewEntryPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>盲审结果录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="CategoryRadio1" runat="server" GroupName="xslb" Text="硕士生" Checked="True" /><asp:RadioButton id="CategoryRadio3" runat="server" GroupName="xslb" Text="博士生" /><asp:RadioButton id="CategoryRadio2" runat="server" GroupName="xslb" Text="专业学位" />
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="StudentIdTextBox" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:TemplateColumn HeaderText="盲审结果"><ItemTemplate><asp:TextBox id="txtmsjg" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "msjg") %>' /><asp:DropDownList id="drpMsjg" runat="server"><asp:ListItem Value="2">未返回</asp:ListItem><asp:ListItem Value="1">通过</asp:ListItem><asp:ListItem Value="0">未通过</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="盲审日期"><ItemTemplate><asp:TextBox id="txtMsrq" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "msrq") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="保存"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">保存</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
