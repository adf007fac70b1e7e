<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.DataImportPage" %>
<html><head><title>数据导入对照表</title></head>
<body>
<form id="Form1" method="post" runat="server">
导入项目:<asp:DropDownList id="dropKeyword" runat="server" AutoPostBack="True"><asp:ListItem Value="impzyxws_tmp">专业学位学生</asp:ListItem><asp:ListItem Value="impxlss_tmp">学历硕士学生</asp:ListItem><asp:ListItem Value="imptdxls_tmp">同等学力学生</asp:ListItem><asp:ListItem Value="impxscj_tmp">学生成绩</asp:ListItem><asp:ListItem Value="impkck_tmp">课程库</asp:ListItem><asp:ListItem Value="impjsxx_tmp">教师信息</asp:ListItem><asp:ListItem Value="impskjs_tmp">授课教师</asp:ListItem><asp:ListItem Value="impdsxx_tmp">导师信息</asp:ListItem><asp:ListItem Value="imppyjh_tmp">培养计划</asp:ListItem><asp:ListItem Value="imppyfa_tmp">培养方案</asp:ListItem></asp:DropDownList> <input id="cmdQuery" type="image" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="HyperLink1" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="来源">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "stablename") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drpstablename" runat="server"><asp:ListItem>导入时选择</asp:ListItem><asp:ListItem>常量</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpstablename1" runat="server"><asp:ListItem>导入时选择</asp:ListItem><asp:ListItem>常量</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="源字段">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sfield") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsfield" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "sfield") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsfield1" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="源类型">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sfieldtype") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drpsfieldtype" runat="server"><asp:ListItem>字符型</asp:ListItem><asp:ListItem>日期型</asp:ListItem><asp:ListItem>数值型</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpsfieldtype1" runat="server"><asp:ListItem>字符型</asp:ListItem><asp:ListItem>日期型</asp:ListItem><asp:ListItem>数值型</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="目标表">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ttablename") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtttablename" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "ttablename") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtttablename1" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="目标字段">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "tfield") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txttfield" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "tfield") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txttfield1" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="目标类型">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "tfieldtype") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drptfieldtype" runat="server"><asp:ListItem>字符型</asp:ListItem><asp:ListItem>日期型</asp:ListItem><asp:ListItem>数值型</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drptfieldtype1" runat="server"><asp:ListItem>字符型</asp:ListItem><asp:ListItem>日期型</asp:ListItem><asp:ListItem>数值型</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="说明">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "desc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtdesc" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "desc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdesc1" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="格式">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sformat") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsformat" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "sformat") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsformat1" runat="server" Columns="10" /></FooterTemplate>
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
