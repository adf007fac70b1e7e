<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.ClassAssignPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<html><head><title>专业学位研究生分班</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy1 id="SearchYxZy1" runat="server" />
年级:<asp:DropDownList id="DrpGrade" runat="server" /> 学生类别:<asp:DropDownList id="DrpDegreeType" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /><br>
分到 班级年级:<asp:DropDownList id="DrpClassGrade" runat="server" AutoPostBack="True" /> 班级:<asp:DropDownList id="DrpClass" runat="server" />
<asp:TextBox id="TxtAssignNo" runat="server" Visible="False" />
<input id="Image1" type="image" alt="分班" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
