<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xggl.xsstglcyInfo" %>
<html><head><title>社团成员</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号 <asp:TextBox id="StudentIdBox" runat="server" AutoPostBack="True" /> 姓名 <asp:TextBox id="StudentNameBox" runat="server" /> 性别 <asp:TextBox id="GenderBox" runat="server" /> 年级 <asp:TextBox id="GradeBox" runat="server" /> 院系 <asp:TextBox id="CollegeNameBox" runat="server" /><br>
职务 <asp:TextBox id="HometownBox" runat="server" /> 联系电话 <asp:TextBox id="PhoneBox" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="xsstgl.aspx">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="hnzw" HeaderText="职务" />
<asp:BoundColumn DataField="lxdh" HeaderText="联系电话" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
