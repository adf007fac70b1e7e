<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_info3" %>
<%@ Register TagPrefix="uc1" TagName="student_infotab" Src="WebUserControl1.ascx" %>
<html><head><title>学生发表论文及成果</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:student_infotab id="student_infotab1" runat="server" />
<h4>发表论文</h4>
<asp:DataGrid id="dgFBWZ" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="lwmc" HeaderText="论文名称" />
<asp:BoundColumn DataField="kwm" HeaderText="刊物名" />
<asp:BoundColumn DataField="kwjh" HeaderText="卷号" />
<asp:BoundColumn DataField="fbnh" HeaderText="年" />
<asp:BoundColumn DataField="fbqh" HeaderText="期" />
<asp:BoundColumn DataField="zzpm" HeaderText="作者排名" />
<asp:BoundColumn DataField="fblb" HeaderText="发表类别" />
<asp:BoundColumn DataField="slqk" HeaderText="收录情况" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<h4>成果获奖</h4>
<asp:DataGrid id="dgCG" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="cgmc" HeaderText="成果名称" />
<asp:BoundColumn DataField="hjsj" HeaderText="获奖时间" />
<asp:BoundColumn DataField="pm" HeaderText="排名" />
<asp:BoundColumn DataField="lwhjjb" HeaderText="获奖级别" />
<asp:BoundColumn DataField="lwhjdc" HeaderText="获奖等次" />
<asp:BoundColumn DataField="sfhzl" HeaderText="是否专利" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
