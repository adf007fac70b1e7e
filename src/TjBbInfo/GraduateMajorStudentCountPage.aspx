<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.TjBbInfo.GraduateMajorStudentCountPage" %>
<html><head><title>研究生分专业学生数</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级 <asp:TextBox id="YearTextBox" runat="server" /> 学生分类 <asp:DropDownList id="StudentCategoryList" runat="server"><asp:ListItem Value="1">学历研究生</asp:ListItem><asp:ListItem Value="2">专业学位研究生</asp:ListItem><asp:ListItem Value="3">同等学力</asp:ListItem></asp:DropDownList> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
