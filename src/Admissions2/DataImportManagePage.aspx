<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions2.DataImportManagePage" %>
<html><head><title>数据导入字段对照</title></head>
<body>
<form id="Form1" method="post" runat="server">
导入动作:<asp:DropDownList id="dropKeyword" runat="server" AutoPostBack="True">
<asp:ListItem Value="impzyxws">专业学位新生导入</asp:ListItem><asp:ListItem Value="impqrzzyxws">全日制专业学位新生导入</asp:ListItem><asp:ListItem Value="impxlss">学历硕士新生导入</asp:ListItem><asp:ListItem Value="impxlbs">学历博士新生导入</asp:ListItem><asp:ListItem Value="imptdxlss">同等学力硕士导入</asp:ListItem><asp:ListItem Value="imptdxlbs">同等学力博士导入</asp:ListItem><asp:ListItem Value="impssyyrxcj">入学成绩导入</asp:ListItem>
</asp:DropDownList>
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:CheckBox id="ZsXjCheck" runat="server" AutoPostBack="True" Text="导入到招生学籍(zs_xj)" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="dataimpzyxws.aspx">去导入</asp:HyperLink> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="源">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "stablename") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drpstablename" runat="server"><asp:ListItem>导入时选择</asp:ListItem><asp:ListItem>指定值</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpstablename1" runat="server"><asp:ListItem>导入时选择</asp:ListItem><asp:ListItem>指定值</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="源字段">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sfield") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsfield" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sfield") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsfield1" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="源类型">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sfieldtype") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drpsfieldtype" runat="server"><asp:ListItem>字符型</asp:ListItem><asp:ListItem>日期型</asp:ListItem><asp:ListItem>数值型</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpsfieldtype1" runat="server"><asp:ListItem>字符型</asp:ListItem><asp:ListItem>日期型</asp:ListItem><asp:ListItem>数值型</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="目标表">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ttablename") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtttablename" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ttablename") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtttablename1" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="目标字段">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "tfield") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txttfield" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "tfield") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txttfield1" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="目标类型">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "tfieldtype") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drptfieldtype" runat="server"><asp:ListItem>字符型</asp:ListItem><asp:ListItem>日期型</asp:ListItem><asp:ListItem>数值型</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drptfieldtype1" runat="server"><asp:ListItem>字符型</asp:ListItem><asp:ListItem>日期型</asp:ListItem><asp:ListItem>数值型</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="说明">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "desc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtdesc" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "desc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdesc1" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="格式">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sformat") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsformat" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sformat") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsformat1" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="linkEdit" runat="server" CommandName="Update">修改</asp:LinkButton> <asp:LinkButton id="linkDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="linkSave" runat="server" CommandName="Edit">保存</asp:LinkButton> <asp:LinkButton id="linkCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="linkAdd" runat="server" CommandName="Add">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
