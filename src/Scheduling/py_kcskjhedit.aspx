<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.py_kcskjhedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>课程授课计划</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:Label id="lblxq" runat="server" /> 课程:<asp:DropDownList id="drpkcmc" runat="server" AutoPostBack="True" />
学分:<asp:Label id="lblxf" runat="server" /> 学时:<asp:Label id="lblxs" runat="server" /> 考核方式:<asp:Label id="lblksfs" runat="server" /><br>
授课对象:<asp:TextBox id="txtskdx" runat="server" /> 教材及参考书:<asp:Label id="lblskjcjcks" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True" AllowPaging="True" PageSize="20">
<Columns>
<asp:TemplateColumn HeaderText="课程">
<ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblkcbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /> <asp:Label id="lblkcmc" runat="server" /></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "kcbh") %></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="课次">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kckc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtkckc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kckc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtkckc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="上课时间">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sksj") %></ItemTemplate>
<EditItemTemplate><igtxt:WebDateTimeEdit id="txtsksj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sksj") %>' /></EditItemTemplate>
<FooterTemplate><igtxt:WebDateTimeEdit id="txtsksj" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="时数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ss") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtss1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ss") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtss" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="授课内容摘要">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sknrzy") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsknrzy1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sknrzy") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsknrzy" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="授课方式">
<ItemTemplate><asp:Label id="lblskfs" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "skfs") %>' /></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drpskfs1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpskfs" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="课外要求">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kwyq") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtkwyq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kwyq") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtkwyq" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="cmdUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="cmdCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="cmdInsert" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton id="cmdAdd" runat="server" Visible="False">保存</asp:LinkButton>
<asp:LinkButton id="lnkExit" runat="server">返回</asp:LinkButton>
</form>
</body></html>
