<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.ResearchDirectionPage" %>
<html><head><title>博士招生研究方向维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>博士招生研究方向维护</h3>
院系 <asp:DropDownList id="DepartmentList" runat="server" AutoPostBack="True"></asp:DropDownList>
专业 <asp:DropDownList id="MajorList" runat="server" AutoPostBack="True"></asp:DropDownList>
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True" AllowPaging="True" PageSize="20">
<Columns>
<asp:TemplateColumn HeaderText="研究方向码">
<ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "yjfxm") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtdm11" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:TextBox id="txtdm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yjfxm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="研究方向">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "yjfx") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yjfx") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="专业">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zydm") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtzydm1" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "zydm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtzydm" runat="server" ReadOnly="True" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="导师">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "js") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblds" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "dsbh") %>' /><asp:Label id="lbldsbh" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "dsbh") %>' /><asp:DropDownList id="drpds1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpds" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修改">
<ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Edit" CausesValidation="False">修改</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="cmdUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="cmdCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="cmdAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除">
<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
