<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.jxscjSearch" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>进修生成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="StudentIdText" runat="server" /> <asp:Label id="StudentNameLabel" runat="server" />
<asp:TextBox id="CourseCodeText" runat="server" Visible="False" /><asp:DropDownList id="QueryFilterList" runat="server" Visible="False" /><asp:Label id="CourseNameLabel" runat="server" /><asp:Label id="ExemptionLabel" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="课程编号"><ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblxh" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /><asp:Label id="lblkcbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblxh" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /><asp:Label id="lblkcbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" ReadOnly="True" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" ReadOnly="True" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cj") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学位课"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xwk1") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxwk1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xwk") %>' /><asp:DropDownList id="droxwk" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><asp:Label id="lblxxxq" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxxxq1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /><asp:DropDownList id="droxxxq" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩属性"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cjsx") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblcjsx1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "cjsxm") %>' /><asp:DropDownList id="drocjsx" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbz" runat="server" Width="80" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Edit">修改</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="LinkButton3" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="LinkButton4" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
