<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.DegreeEnglishRegistrationPage" %>
<html>
<head><title>学位英语考场查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
考期:<asp:DropDownList id="dlistxq" runat="server" /> 校区:<asp:DropDownList id="CampusList" runat="server" />
学院:<asp:DropDownList id="FacultyList" runat="server" /> 语种:<asp:DropDownList id="LanguageList" runat="server" />
学号:<asp:TextBox id="StudentIdBox" runat="server" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:LinkButton id="linkPrint" runat="server">打印桌面标签</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdAdd" runat="server" Visible="False" /><asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yxmc" HeaderText="学院" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="zkzh" HeaderText="准考证号" />
<asp:BoundColumn DataField="kq" HeaderText="考期" />
<asp:BoundColumn DataField="kcdz" HeaderText="考场地点" />
<asp:BoundColumn DataField="kch" HeaderText="考场号" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
