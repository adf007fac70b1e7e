<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.DefenseCommitteePage" %>
<html><head><title>答辩委员会设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
答辩委员会编号:<asp:TextBox id="txtBH" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtBH" ErrorMessage="请输入答辩委员会编号" Display="Dynamic">*</asp:RequiredFieldValidator>
名称:<asp:TextBox id="txtMC" runat="server" /> 所属院系:<asp:DropDownList id="DepartmentDrop" runat="server" /> <asp:CheckBox id="chkOnCampus" runat="server" Text="校内" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:BoundColumn DataField="bh" HeaderText="编号" ReadOnly="True" />
<asp:BoundColumn DataField="mc" HeaderText="名称" ReadOnly="True" />
<asp:TemplateColumn HeaderText="成员姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zcry") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zcry") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="职称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zw1") %></ItemTemplate><EditItemTemplate><asp:Label id="lblzw" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "zw") %>' /><asp:DropDownList id="drozw1" runat="server"><asp:ListItem Value="1">教授</asp:ListItem><asp:ListItem Value="2">博导</asp:ListItem><asp:ListItem Value="3">副教授</asp:ListItem><asp:ListItem Value="4">高工</asp:ListItem></asp:DropDownList></EditItemTemplate><FooterTemplate><asp:DropDownList id="drozw" runat="server"><asp:ListItem Value="1">教授</asp:ListItem><asp:ListItem Value="2">博导</asp:ListItem><asp:ListItem Value="3">副教授</asp:ListItem><asp:ListItem Value="4">高工</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="联系电话"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "lxdh") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtlxdh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "lxdh") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtlxdh" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="工作单位"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gzdw") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtgzdw1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "gzdw") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtgzdw" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ssyx" HeaderText="所属院系" ReadOnly="True" />
<asp:TemplateColumn HeaderText="主席"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sfzx1") %></ItemTemplate><EditItemTemplate><asp:Label id="lblzx" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sfzx") %>' /><asp:CheckBox id="chksfzx1" runat="server" /></EditItemTemplate><FooterTemplate><asp:CheckBox id="chksfzx" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtbz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit" CausesValidation="False">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate><EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update">更新</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate><FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
