<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.CourseScheduleSetting" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html>
<head><title>课程排课设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <asp:DropDownList id="CategoryDropDown" runat="server" Visible="False" />
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="课程编号">
	<ItemTemplate><asp:Label id="lblkcbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /></ItemTemplate>
	<EditItemTemplate><asp:Label id="lblkcbh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" ReadOnly="True" />
<asp:TemplateColumn HeaderText="任课教师">
	<ItemTemplate><asp:Label id="lbljsbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jsbh") %>' /></ItemTemplate>
	<EditItemTemplate><asp:DropDownList id="drpjsbh" runat="server" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="次数">
	<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cs") %></ItemTemplate>
	<EditItemTemplate><asp:TextBox id="txtcs" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "cs") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="节数">
	<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "js") %></ItemTemplate>
	<EditItemTemplate><asp:TextBox id="txtjs" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "js") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="开始日期">
	<ItemTemplate><asp:Label id="lblksrq" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ksrq") %>' /></ItemTemplate>
	<EditItemTemplate><asp:TextBox id="txtksrq" runat="server" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="上课教室">
	<ItemTemplate><asp:Label id="lblskjsbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "skjsbh") %>' /></ItemTemplate>
	<EditItemTemplate><asp:DropDownList id="drpskjsbh" runat="server" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
	<ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Edit">设置</asp:LinkButton></ItemTemplate>
	<EditItemTemplate><asp:LinkButton id="cmdSave" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="cmdCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
