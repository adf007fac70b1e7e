<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseScoreQuery" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>专业学位课程成绩修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期 <asp:DropDownList id="TermDropDown" runat="server" AutoPostBack="True" />
课程编号 <asp:TextBox id="CourseCodeBox" runat="server" /> <asp:Label id="CourseNameLabel" runat="server" />
开课班 <asp:DropDownList id="ClassDropDown" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" ReadOnly="True" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" ReadOnly="True" />
<asp:TemplateColumn HeaderText="成绩">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cj") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:TextBox id="txtycj" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:DropDownList id="drpCJ" runat="server" /><asp:DropDownList id="drpCJ1" runat="server" style="display:none" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="规格化成绩">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gghcj") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtggcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "gghcj") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学位课">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xwk1") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxwk1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xwk") %>' /><asp:DropDownList id="droxwk1" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修读学期">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xxxq") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxxxq1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /><asp:DropDownList id="droxxxq" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem></asp:DropDownList></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩属性">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cjsx") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblcjsx1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "cjsxm") %>' /><asp:DropDownList id="drocjsx" runat="server" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">修改</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
