<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DegreeEnglish.AdmissionTicketPage" %>
<html><head><title>学位英语证书编排与打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
考期:<asp:DropDownList id="dlistxq" runat="server" /> 院系:<asp:DropDownList id="CollegeDropDown" runat="server" /> 学号:<asp:TextBox id="StudentIdTextBox" runat="server" />
<asp:CheckBox id="PassedOnlyCheckBox" runat="server" Text="只列及格者" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:Button id="ArrangeButton" runat="server" Text="编排证书号" /> <asp:LinkButton id="linkPrint" runat="server">打印证书</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="zkzh" HeaderText="准考证号" />
<asp:BoundColumn DataField="kscj" HeaderText="考试成绩" />
<asp:BoundColumn DataField="cxcj" HeaderText="成绩" />
<asp:BoundColumn DataField="zsbh" HeaderText="证书编号" />
<asp:TemplateColumn HeaderText="选择">
<ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
