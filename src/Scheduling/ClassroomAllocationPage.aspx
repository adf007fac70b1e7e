<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ClassroomAllocationPage" %>
<html>
<head><title>学位英语考场编排</title></head>
<body>
<form id="Form1" method="post" runat="server">
考期:<asp:DropDownList id="dlistxq" runat="server" /> 校区:<asp:DropDownList id="CampusList" runat="server" AutoPostBack="True" />
教学楼:<asp:DropDownList id="BuildingList" runat="server" AutoPostBack="True" />
院系:<asp:DropDownList id="CollegeList" runat="server" /> 年级:<asp:DropDownList id="GradeList" runat="server" />
学生类别:<asp:DropDownList id="StudentCategoryList" runat="server" /> 学号:<asp:TextBox id="txtfpxh" runat="server" />
<asp:RadioButton id="rdowp" runat="server" GroupName="ap" Text="未编排" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoyp" runat="server" GroupName="ap" Text="已编排" AutoPostBack="True" />
<input id="Image2" type="image" alt="查询" runat="server" />
<br />准考证号:<asp:TextBox id="ExamNumberTextBox" runat="server" />
<asp:Button id="AutoArrangeButton" runat="server" Text="编排考场" />
<asp:Button id="RemoveSeatingButton" runat="server" Text="取消编排" />
<asp:ImageButton id="btnDelXs" runat="server" AlternateText="删除学生" />
<asp:Button id="btnDel1" runat="server" Text="删除" Visible="False" /><asp:Button id="btnDelXs1" runat="server" Text="删除" Visible="False" />
<asp:CheckBox id="SelectAllCheckBox" runat="server" AutoPostBack="True" Text="全选" />
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="zkzh" HeaderText="准考证号" />
<asp:BoundColumn DataField="jsdd" HeaderText="考场教室" />
<asp:BoundColumn DataField="kch" HeaderText="考场号" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">检查</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table id="RoomsTable" runat="server"><tr><td>
教室号:<asp:TextBox id="RoomSearchTextBox" runat="server" /> <asp:LinkButton id="Linkbutton4" runat="server">查找</asp:LinkButton>
<asp:ImageButton id="Imagebutton3" runat="server" AlternateText="关闭" Visible="False" />
<asp:Label id="RoomCountLabel" runat="server" />
<asp:DataGrid id="RoomsGrid" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="jslbh" HeaderText="教室编号" />
<asp:BoundColumn DataField="jslx" HeaderText="类型" />
<asp:BoundColumn DataField="xq" HeaderText="校区" />
<asp:BoundColumn DataField="jxl" HeaderText="教学楼" />
<asp:BoundColumn DataField="dz" HeaderText="地点" />
<asp:BoundColumn DataField="ksrl" HeaderText="考试容量" />
<asp:BoundColumn DataField="ypxs" HeaderText="已排人数" />
<asp:BoundColumn DataField="kchm" HeaderText="考场号" />
<asp:TemplateColumn><ItemTemplate><asp:CheckBox id="JSchkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
</form>
</body>
</html>
