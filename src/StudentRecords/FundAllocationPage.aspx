<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.FundAllocationPage" %>
<html><head><title>学费分配设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="GradeDropDown" runat="server" AutoPostBack="True" /> 班级:<asp:DropDownList id="ClassDropDown" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="分配单位">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fpdwmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtfpdwmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fpdwmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtfpdwmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="比例">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fpbl") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtfpbl1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fpbl") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtfpbl" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="fpnd" HeaderText="年级" ReadOnly="True" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="btnAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
