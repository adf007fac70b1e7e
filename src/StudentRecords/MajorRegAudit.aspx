<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.MajorRegAudit" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<html><head><title>专业学位研究生注册审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="rdosh" runat="server" GroupName="sh" Text="未审核" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdosh1" runat="server" GroupName="sh" Text="已审核" AutoPostBack="True" /><br>
<uc1:SearchYxZy1 id="SearchYxZy1" runat="server" />
年级:<asp:TextBox id="GradeTextBox" runat="server" /> 学期:<asp:DropDownList id="TermDropDown" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="mc" HeaderText="专业" />
<asp:BoundColumn DataField="zcxq" HeaderText="注册学期" />
<asp:BoundColumn DataField="zclx" HeaderText="注册类型" />
<asp:TemplateColumn HeaderText="备注">
<ItemTemplate><asp:TextBox id="txtbz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核">
<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">审核通过</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="撤消">
<ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">撤消审核</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
