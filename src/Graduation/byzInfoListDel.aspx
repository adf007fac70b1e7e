<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.byzInfoListDel" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>毕业证号删除</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="StudentCategoryDrop" runat="server" /> <uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br />
学号:<asp:TextBox id="StartStudentNoBox" runat="server" />至<asp:TextBox id="EndStudentNoBox" runat="server" />
毕业证号:<asp:TextBox id="DiplomaNumberStartBox" runat="server" />至<asp:TextBox id="DiplomaNumberEndBox" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">查询</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" Visible="False" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="zydm" HeaderText="专业" />
<asp:BoundColumn DataField="bysj" HeaderText="毕业时间" />
<asp:BoundColumn DataField="byzh" HeaderText="毕业证号" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton3" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
