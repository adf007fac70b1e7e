<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_cjcx_kcbh" %>
<html><head><title>按开课班修改成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系 <asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 学期 <asp:DropDownList id="droxq" runat="server" AutoPostBack="True" />
课程 <asp:DropDownList id="drpkc" runat="server" AutoPostBack="True" /> 开课班 <asp:DropDownList id="drpbj" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:CheckBox id="chksfdypscj" runat="server" Text="打印平时成绩" AutoPostBack="True" /> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" ReadOnly="True" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" ReadOnly="True" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" ReadOnly="True" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cj") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtycj" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:TextBox id="txtcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:DropDownList id="drpCJ" runat="server" /><asp:DropDownList id="drpCJ1" runat="server" Visible="False" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="规格化成绩"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gghcj") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtggcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "gghcj") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学位课"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xwk1") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxwk1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xwk") %>' /><asp:DropDownList id="droxwk1" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xxxq") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxxxq1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /><asp:DropDownList id="droxxxq" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩属性"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cjsx") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblcjsx1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "cjsxm") %>' /><asp:DropDownList id="drocjsx" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbz" runat="server" Width="80" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Edit">修改</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="LinkButton3" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="LinkButton4" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
