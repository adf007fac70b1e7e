<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StudentIdAssignPage" %>
<html><head><title>专业学位研究生学号编排</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="GradeDropDown" runat="server" /> 学生类别:<asp:DropDownList id="StudentCategoryDropDown" runat="server" />
<asp:RadioButton id="rdowp" runat="server" GroupName="bp" Text="未编排" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoyp" runat="server" GroupName="bp" Text="已编排" AutoPostBack="True" />
<asp:RadioButton id="SortByMajorRadio" runat="server" GroupName="px" Text="按专业编排" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="SortByCollegeRadio" runat="server" GroupName="px" Text="按院系编排" AutoPostBack="True" />
<input id="Image2" type="image" alt="查询" runat="server" />
<br /><asp:TextBox id="AssignSerialBox" runat="server" Visible="False" />
<asp:ImageButton id="GenerateNoButton" runat="server" AlternateText="编排学号" />
<asp:ImageButton id="btnDel" runat="server" AlternateText="清除学号" />
<asp:ImageButton id="btnDelXs" runat="server" AlternateText="删除学生" />
<asp:LinkButton id="btnSave" runat="server">转入学籍</asp:LinkButton>
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="zydm" HeaderText="专业" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="Linkbutton2" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
