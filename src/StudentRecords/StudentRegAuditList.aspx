<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StudentRegAuditList" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>学历生注册审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="rdosh3" runat="server" GroupName="sh" Text="已注册" Checked="True" />
<asp:RadioButton id="rdosh" runat="server" GroupName="sh" Text="未审核" AutoPostBack="True" />
<asp:RadioButton id="rdosh1" runat="server" GroupName="sh" Text="已审核" AutoPostBack="True" />
<asp:RadioButton id="rdosh2" runat="server" GroupName="sh" Text="未注册" AutoPostBack="True" /><br>
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
年级:<asp:TextBox id="GradeTextBox" runat="server" /> 学期:<asp:DropDownList id="TermDropDown" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton3" runat="server">审核通过</asp:LinkButton> <asp:LinkButton id="Linkbutton4" runat="server">撤消审核</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="mc" HeaderText="专业" />
<asp:BoundColumn DataField="zcxq" HeaderText="注册学期" />
<asp:BoundColumn DataField="zclx" HeaderText="注册类型" />
<asp:TemplateColumn HeaderText="备注">
<ItemTemplate><asp:TextBox id="txtbz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选择">
<ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
