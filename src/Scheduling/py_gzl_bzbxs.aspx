<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.py_gzl_bzbxs" %>
<html><head><title>工作量系数设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程系数: 博士<asp:TextBox id="bsxs" runat="server" /> 硕士<asp:TextBox id="ssxs" runat="server" /> 专业学位<asp:TextBox id="zyxwxs" runat="server" />
一般加权<asp:TextBox id="jqxs1" runat="server" /> 新开课加权<asp:TextBox id="jqxs2" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">保存课程系数</asp:LinkButton><br>
指导研究生系数: 博士一年级<asp:TextBox id="bs1" runat="server" /> 二年级<asp:TextBox id="bs2" runat="server" /> 三年级<asp:TextBox id="bs3" runat="server" />
硕士一年级<asp:TextBox id="ss1" runat="server" /> 二、三年级<asp:TextBox id="ss2" runat="server" /> 专业学位<asp:TextBox id="zyxw" runat="server" />
<asp:LinkButton id="Linkbutton6" runat="server">保存指导系数</asp:LinkButton><br>
标准班型系数: 课程级别<asp:DropDownList id="drpkcjb" runat="server" AutoPostBack="True" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="Hyperlink1" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="课程级别">
<ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "kcjb") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "kcjb") %></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="课程类型">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kclb") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblkclb1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "kclb1") %>' /><asp:DropDownList id="kclb1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="kclb" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="人数下限">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "rsxx") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtrsxx1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "rsxx") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtrsxx" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="人数上限">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "rssx") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtrssx1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "rssx") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtrssx" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="标准系数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bzxs") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbzxs1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bzxs") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbzxs" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="cmdUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="cmdCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="cmdInsert" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
