<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.DegreeEnglishCardAssignPage" %>
<html>
<head><title>学位英语准考证分配</title></head>
<body>
<form id="Form1" method="post" runat="server">
考期:<asp:DropDownList id="dlistxq" runat="server" /> 校区:<asp:DropDownList id="CampusList" runat="server" />
院系:<asp:DropDownList id="CollegeList" runat="server" /> 年级:<asp:DropDownList id="GradeList" runat="server" />
学生类别:<asp:DropDownList id="DegreeTypeList" runat="server" /> 学号:<asp:TextBox id="AssignedStudentIdText" runat="server" />
<asp:RadioButton id="rdowp" runat="server" GroupName="fp" Text="未分配" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoyp" runat="server" GroupName="fp" Text="已分配" AutoPostBack="True" />
<input id="Image2" type="image" alt="查询" runat="server" />
<br />准考证号:<asp:TextBox id="CardNumberText" runat="server" />
<asp:Button id="AutoAssignButton" runat="server" Text="自动分配" />
<asp:Button id="DeleteCardButton" runat="server" Text="删除准考证" />
<asp:ImageButton id="btnDelXs" runat="server" AlternateText="删除学生" />
<asp:Button id="btnDel1" runat="server" Text="删除" Visible="False" /><asp:Button id="btnDelXs1" runat="server" Text="删除" Visible="False" />
<asp:LinkButton id="btnSave" runat="server">保存</asp:LinkButton>
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="zkzh" HeaderText="准考证号" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:TemplateColumn HeaderText="分配号"><ItemTemplate><asp:TextBox id="txtfpzjh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">分配</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="Linkbutton2" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
