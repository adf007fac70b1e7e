<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.StudentTechEntry" %>
<html><head><title>科技成果登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">科技成果登记</asp:Label>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
学号:<asp:Label id="lblxh" runat="server" /> 姓名:<asp:Label id="lblxm" runat="server" /> 专业:<asp:Label id="lblzy" runat="server" /> 导师:<asp:Label id="lblds" runat="server" />
<table>
<tr><td>成果名称</td><td colspan="3"><asp:TextBox id="txtcgmc" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="txtcgmc" ErrorMessage="请输入成果名称" Display="Dynamic">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtid" runat="server" style="display:none" /><asp:TextBox id="txtxh" runat="server" style="display:none" /></td></tr>
<tr><td>获奖时间</td><td><asp:TextBox id="txthjsj" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="txthjsj" ErrorMessage="请输入获奖时间" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>排名</td><td><asp:DropDownList id="txtpm" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="txtpm" ErrorMessage="请选择排名" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>获奖级别</td><td><asp:DropDownList id="txthjjb" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator7" runat="server" ControlToValidate="txthjjb" ErrorMessage="请选择获奖级别" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>获奖等次</td><td><asp:DropDownList id="txthjdc" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator8" runat="server" ControlToValidate="txthjdc" ErrorMessage="请选择获奖等次" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>是否获专利</td><td><asp:DropDownList id="txtsfhzl" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator id="Requiredfieldvalidator9" runat="server" ControlToValidate="txtsfhzl" ErrorMessage="请选择是否获专利" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" CausesValidation="False">刷新</asp:LinkButton> <asp:LinkButton id="LinkButton3" runat="server" CausesValidation="False">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="cgmc" HeaderText="成果名称" />
<asp:BoundColumn DataField="hjsj" HeaderText="获奖时间" />
<asp:BoundColumn DataField="pm" HeaderText="排名" />
<asp:BoundColumn DataField="hjjb" HeaderText="获奖级别" />
<asp:BoundColumn DataField="hjdc" HeaderText="获奖等次" />
<asp:BoundColumn DataField="sfhzl" HeaderText="专利" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update" CausesValidation="False">修改</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
