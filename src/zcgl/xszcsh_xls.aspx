<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.zcgl.xszcsh_xls" %>
<html><head><title>学历研究生注册审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期 <asp:DropDownList id="drpxq" runat="server" /> 院系 <asp:DropDownList id="drpyx" runat="server" />
年级 <asp:DropDownList id="drpnj" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
学生类别 <asp:DropDownList id="drpxslb" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
学号 <asp:TextBox id="txtksxh" runat="server" /> 至 <asp:TextBox id="txtjsxh" runat="server" /><br>
<asp:RadioButton id="rdosh" runat="server" GroupName="sh" AutoPostBack="True" Checked="True" Text="未审核" /> <asp:RadioButton id="rdosh1" runat="server" GroupName="sh" AutoPostBack="True" Text="已审核" />
<asp:RadioButton id="rdosh2" runat="server" GroupName="sh" AutoPostBack="True" Text="未注册" /> <asp:RadioButton id="rdosh3" runat="server" GroupName="sh" AutoPostBack="True" Text="已注册" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton3" runat="server">审核通过</asp:LinkButton> <asp:LinkButton id="Linkbutton4" runat="server" Visible="False">撤消审核</asp:LinkButton> <input id="btncxzc" type="image" alt="撤消注册" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="zcxq" HeaderText="注册学期" />
<asp:BoundColumn DataField="zclx" HeaderText="注册类型" />
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox id="txtbz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
