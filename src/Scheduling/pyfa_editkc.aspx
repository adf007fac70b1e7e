<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyfa_editkc" %>
<%@ Register TagPrefix="uc1" TagName="PageTitle" Src="../WebControl/PageTitle.ascx" %>
<html>
<head><title>培养方案课程安排</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:PageTitle id="PageTitle1" runat="server" />
<asp:Label id="Label1" runat="server" /> 已设课程最低学分:<asp:Label id="lblminxf" runat="server" /> <asp:Label id="lblNum" runat="server" />
<br />课程编号(多个以逗号分隔):<asp:TextBox id="txtkcbh" runat="server" /> 课程名称:<asp:TextBox id="txtkcmc" runat="server" />
<asp:DropDownList id="drpkc" runat="server" Visible="False" />
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="添加课程" />
<br />组内至少选:<asp:TextBox id="TextBox1" runat="server" Columns="3" /> 至多选:<asp:TextBox id="TextBox4" runat="server" Columns="3" /> 说明:<asp:TextBox id="txtsm" runat="server" />
<asp:ImageButton id="ImageButton2" runat="server" AlternateText="分组" />
<asp:ImageButton id="ImageButton3" runat="server" AlternateText="取消分组" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">退出</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True">
<Columns>
<asp:TemplateColumn HeaderText="选"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kcxs" HeaderText="学时" />
<asp:TemplateColumn HeaderText="课程类型"><ItemTemplate><asp:DropDownList id="drpkclx" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="开课学期"><ItemTemplate><asp:Label id="lblkkxq" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "kksj") %>' /><asp:DropDownList id="drpkkxq" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="9">未定</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="授课方式"><ItemTemplate><asp:DropDownList id="drpkkfs" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="考试方式"><ItemTemplate><asp:DropDownList id="drpksfs" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学位课"><ItemTemplate><asp:Label id="lblxwk" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xwk") %>' /><asp:DropDownList id="drpxwk" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="分组"><ItemTemplate><asp:Label id="lblzu" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox id="txtbz" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="zunum1" Visible="False" />
<asp:BoundColumn DataField="zunum2" Visible="False" />
<asp:BoundColumn DataField="sm" Visible="False" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
