<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.byzInfoList" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>毕业证号编排</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="StudentCategoryDrop" runat="server" /> <uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br />
学号:<asp:TextBox id="StartStudentNoBox" runat="server" />至<asp:TextBox id="EndStudentNoBox" runat="server" />
年度:<asp:DropDownList id="YearDrop" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /><br />
毕业日期:<asp:TextBox id="GraduationDateBox" runat="server" /> 起始毕业证号:<asp:TextBox id="DiplomaNumberBox" runat="server" />
<asp:Button id="Button1" runat="server" Text="自动编排" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="zydm" HeaderText="专业" />
<asp:BoundColumn DataField="bysj" HeaderText="毕业时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:TemplateColumn HeaderText="毕业证号"><ItemTemplate><asp:TextBox id="txtbyzh" runat="server" ReadOnly="True" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">分配</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
