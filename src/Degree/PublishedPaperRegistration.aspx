<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.PublishedPaperRegistration" %>
<html><head><title>发表论文登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">发表论文登记</asp:Label>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
学号:<asp:Label id="lblxh" runat="server" /> 姓名:<asp:Label id="lblxm" runat="server" /> 专业:<asp:Label id="lblzy" runat="server" /> 导师:<asp:Label id="lblds" runat="server" />
<table>
<tr><td>论文名称</td><td colspan="3"><asp:TextBox id="txtlwmc" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtlwmc" ErrorMessage="请输入论文名称" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtid" runat="server" style="display:none" /><asp:TextBox id="txtxh" runat="server" style="display:none" /><asp:TextBox id="TextBox1" runat="server" style="display:none" /></td></tr>
<tr><td>刊物名</td><td><asp:TextBox id="txtkwm" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtkwm" ErrorMessage="请输入刊物名" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>卷号</td><td><asp:TextBox id="txtkwjh" runat="server" /></td></tr>
<tr><td>发表年号</td><td><asp:TextBox id="txtfbnh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="txtfbnh" ErrorMessage="请输入发表年号" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>期号</td><td><asp:TextBox id="txtfbqh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="txtfbqh" ErrorMessage="请输入期号" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>作者排名</td><td><asp:DropDownList id="txtzzpm" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="txtzzpm" ErrorMessage="请选择作者排名" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>起止页</td><td><asp:TextBox id="txtksys" runat="server" />-<asp:TextBox id="txtjsys" runat="server" /></td></tr>
<tr><td>发表类别</td><td><asp:DropDownList id="txtfbnb" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator7" runat="server" ControlToValidate="txtfbnb" ErrorMessage="请选择发表类别" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>收录情况</td><td><asp:DropDownList id="txtslqk" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator8" runat="server" ControlToValidate="txtslqk" ErrorMessage="请选择收录情况" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>发表情况</td><td><asp:DropDownList id="drofbqk" runat="server"><asp:ListItem>发表</asp:ListItem><asp:ListItem>录用通知</asp:ListItem></asp:DropDownList></td><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" CausesValidation="False">刷新</asp:LinkButton> <asp:LinkButton id="LinkButton3" runat="server" CausesValidation="False">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="LWMC" HeaderText="论文名称" />
<asp:BoundColumn DataField="KWM" HeaderText="刊物名" />
<asp:BoundColumn DataField="KWJH" HeaderText="卷号" />
<asp:BoundColumn DataField="FBNH" HeaderText="年号" />
<asp:BoundColumn DataField="FBQH" HeaderText="期号" />
<asp:BoundColumn DataField="ZZPM" HeaderText="作者排名" />
<asp:BoundColumn DataField="KSYS" HeaderText="起页" />
<asp:BoundColumn DataField="JSYS" HeaderText="止页" />
<asp:BoundColumn DataField="FBNB" HeaderText="发表类别" />
<asp:BoundColumn DataField="SLQK" HeaderText="收录情况" />
<asp:BoundColumn DataField="fbqk" HeaderText="发表情况" />
<asp:BoundColumn DataField="BZ" HeaderText="备注" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update" CausesValidation="False">修改</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
