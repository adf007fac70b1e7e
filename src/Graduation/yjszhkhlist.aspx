<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.StudentAssessmentList" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>研究生综合考核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="txtbxh" runat="server" />至<asp:TextBox id="txtexh" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="sxzzkhdj" HeaderText="思想政治" />
<asp:BoundColumn DataField="xxcjkhdj" HeaderText="学习成绩" />
<asp:BoundColumn DataField="kynlkhdj" HeaderText="科研能力" />
<asp:BoundColumn DataField="zhkhdj" HeaderText="综合考核" />
<asp:TemplateColumn HeaderText="考核"><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Update">考核</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
