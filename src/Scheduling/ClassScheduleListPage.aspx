<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ClassScheduleListPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html>
<head><title>专业学位排课</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="TermDropDown" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" />
<asp:RadioButton id="RadioManual" runat="server" GroupName="pk" Text="分散排课" AutoPostBack="True" />
<asp:RadioButton id="RadioCentralized" runat="server" GroupName="pk" Text="集中排课" AutoPostBack="True" />
<asp:CheckBox id="SmallClassCheckBox" runat="server" AutoPostBack="True" Text="选课人数不超过5人" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">增加</asp:LinkButton>
<asp:LinkButton id="Linkbutton5" runat="server">增加集中排课</asp:LinkButton>
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="Linkbutton6" runat="server" CommandName="Edit">选课限制</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">修改</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" />
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="Linkbutton7" runat="server" CommandName="Edit">选课限制</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">修改</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
