<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GradeCalculationPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchXq" Src="../SearchXq.ascx" %>
<html><head><title>计算规格化成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Image id="Image1" runat="server" AlternateText="计算规格化成绩" />
当前学期:<asp:Label id="lblCtermname" runat="server" />(<asp:Label id="lblCtermcode" runat="server" />) <uc1:SearchXq id="searchterm1" runat="server" Visible="False" />
<table id="ProgressTable" runat="server"><tr><td><asp:Image id="Image2" runat="server" AlternateText="进度" /></td></tr></table>
<h4>分班计算</h4>
学期:<asp:DropDownList id="TermDropDown" runat="server" AutoPostBack="True" />
课程:<asp:DropDownList id="CourseDropDown" runat="server" AutoPostBack="True" /><br>
<asp:ListBox id="listbj" runat="server" Rows="6" />
<asp:Button id="btnAdd" runat="server" Text="&gt;&gt;" /> <asp:Button id="btnDel" runat="server" Text="&lt;&lt;" />
<asp:ListBox id="listbj1" runat="server" Rows="6" />
<asp:LinkButton id="LinkButton1" runat="server">分班计算</asp:LinkButton>
<h4>按课程计算</h4>
学期:<asp:DropDownList id="CourseTermDropDown" runat="server" /> 课程编号:<asp:TextBox id="CourseCodeBox" runat="server" Width="90" />
<asp:LinkButton id="LinkButton2" runat="server">按课程计算</asp:LinkButton>
<h4>按年级计算</h4>
年级:<asp:DropDownList id="dronj" runat="server" /> <asp:LinkButton id="LinkButton3" runat="server">按年级计算</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
