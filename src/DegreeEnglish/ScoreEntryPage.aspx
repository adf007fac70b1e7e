<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DegreeEnglish.ScoreEntryPage" %>
<html><head><title>学位英语成绩录入</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
考期:<asp:DropDownList id="dlistxq" runat="server" /> 院系:<asp:DropDownList id="DepartmentList" runat="server" /> 语种级别:<asp:DropDownList id="LanguageList" runat="server" /> 学号:<asp:TextBox id="StudentIdBox" runat="server" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">导入</asp:LinkButton> <asp:LinkButton id="btnSave" runat="server">保存成绩</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<table id="tbedit" runat="server" visible="false"><tr><td>成绩文件(含 xh、cj 两列的 DBF/XML 文件): <input id="upFile" type="file" runat="server" /> <asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" /></td></tr></table>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh" AllowPaging="True" PageSize="50">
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
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kscj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
