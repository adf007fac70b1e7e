<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.englishClassSet" %>
<html><head><title>学位英语分班设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="类别码"><ItemTemplate><asp:Label id="lblbjlbm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bjlbm") %>' /></ItemTemplate><EditItemTemplate><asp:Label id="lblbjlbm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bjlbm") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="班级类别"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bjlb") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbjlb1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bjlb") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="最高分"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zgf") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtzgf1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zgf") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="最低分"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zdf") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtzdf1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zdf") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="百分比"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bfb") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbfb1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bfb") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="课程编号"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kcbh") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtkcbh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编辑"><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton></ItemTemplate><EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
年级:<asp:DropDownList id="drpnj" runat="server" /> <asp:Button id="btnfb" runat="server" Text="分班统计" />
<asp:Label id="lblInfo" runat="server" Visible="False">分班统计结果:</asp:Label>
<asp:DataGrid id="dgDataTj" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="bjlb" HeaderText="班级类别" />
<asp:BoundColumn DataField="zdf" HeaderText="最低分" />
<asp:BoundColumn DataField="zgf" HeaderText="最高分" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
<asp:BoundColumn DataField="bl" HeaderText="百分比" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
