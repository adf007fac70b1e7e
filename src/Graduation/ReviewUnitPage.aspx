<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ReviewUnitPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>盲审单位维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
单位代码或名称:<asp:TextBox id="UnitSearchBox" runat="server" /> <input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br />
统一标准: 硕士评审费<asp:TextBox id="MasterReviewFeeBox" runat="server" /> 硕士管理费<asp:TextBox id="MasterAdminFeeBox" runat="server" />
博士评审费<asp:TextBox id="DoctorReviewFeeBox" runat="server" /> 博士管理费<asp:TextBox id="DoctorAdminFeeBox" runat="server" />
<asp:ImageButton id="cmdUpDate" runat="server" AlternateText="全部更新" /><br />
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" ShowFooter="True">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="单位代码">
<ItemTemplate><asp:Label id="lbldwdm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dwdm") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtdwdm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dwdm") %>' /><asp:TextBox id="txtdwdm11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "dwdm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdwdm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="单位名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dwmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtdwmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dwmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdwmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="邮政编码">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "yzbm") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtyzbm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yzbm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtyzbm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="收款人">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "skrxm") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtskrxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "skrxm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtskrxm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="收款人地址">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "skrdz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtskrdz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "skrdz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtskrdz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="硕士评审费">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "psfbz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtpsfbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "psfbz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtpsfbz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="硕士管理费">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "glfbz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtglfbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "glfbz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtglfbz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="博士评审费">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bspsfbz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbspsfbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bspsfbz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbspsfbz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="博士管理费">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bsglfbz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbsglfbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bsglfbz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbsglfbz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="btnAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
