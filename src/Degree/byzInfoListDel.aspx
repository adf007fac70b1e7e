<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.byzInfoListDel" %>
<html><head><title>学位证号删除</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位类型:<asp:DropDownList id="droXWLX" runat="server" /> <span style="display:none"><asp:DropDownList id="dlistDept" runat="server" /></span>
学号:<asp:TextBox id="txtksxhSearch" runat="server" />至<asp:TextBox id="txtjsxhSearch" runat="server" />
学位证号:<asp:TextBox id="txtxwzh1" runat="server" />至<asp:TextBox id="txtxwzh2" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">查询</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" Visible="False" />
<asp:Button id="btnDel" runat="server" Text="全部删除" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="学位证号"><ItemTemplate><asp:TextBox id="txtxwzh" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "xwzh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton3" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
