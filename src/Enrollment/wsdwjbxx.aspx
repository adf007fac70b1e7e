<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.wsdwjbxx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>外审单位信息维护</title></head>
<body><form id="Form1" method="post" runat="server">
<b>外审单位信息维护</b> <asp:Label id="lblRightID" runat="server" /><br>
单位代码或名称:<asp:TextBox id="txtdw" runat="server" /> <input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
全部单位: 评审费 <asp:TextBox id="txtpsf" runat="server" Columns="6" /> 管理费 <asp:TextBox id="txtglf" runat="server" Columns="6" /> <asp:Button id="cmdUpDate" runat="server" Text="统一更新" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" ShowFooter="True">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="单位代码"><ItemTemplate><asp:Label id="lbldwdm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dwdm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox id="txtdwdm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dwdm") %>' /><asp:TextBox id="txtdwdm11" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "dwdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtdwdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="单位名称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dwmc") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtdwmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dwmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtdwmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="邮政编码"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "yzbm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtyzbm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yzbm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtyzbm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="收款人姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "skrxm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtskrxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "skrxm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtskrxm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="收款人地址"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "skrdz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtskrdz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "skrdz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtskrdz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="评审费标准"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "psfbz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtpsfbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "psfbz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtpsfbz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="管理费标准"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "glfbz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtglfbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "glfbz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtglfbz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update">更新</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form></body></html>
