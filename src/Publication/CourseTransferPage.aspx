<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.CourseTransferPage" %>
<html><head><title>进修生成绩转入</title></head>
<body>
<form id="Form1" method="post" runat="server">
进修生学号:<asp:TextBox id="SourceStudentIdText" runat="server" AutoPostBack="True" /> 转入学号:<asp:TextBox id="TargetStudentIdText" runat="server" />
转入内容:<asp:DropDownList id="TransferModeList" runat="server">
<asp:ListItem Value="0">成绩与培养计划</asp:ListItem>
<asp:ListItem Value="1">成绩</asp:ListItem>
<asp:ListItem Value="2">培养计划</asp:ListItem>
</asp:DropDownList>
<asp:ImageButton id="btnSearch" runat="server" AlternateText="转入" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="termcode" HeaderText="学期" />
<asp:BoundColumn DataField="term" HeaderText="学期名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xwk" HeaderText="学位课" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
