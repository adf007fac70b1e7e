<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.ssdssqbxwhsc" %>
<html><head><title>硕士生指导教师申请 学位会审查</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="drpnd" runat="server" /> <input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="用户代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="xw" HeaderText="最高学位" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:BoundColumn DataField="fwhbjty" HeaderText="同意" />
<asp:BoundColumn DataField="fwhbjbty" HeaderText="不同意" />
<asp:BoundColumn DataField="fwhbjqq" HeaderText="弃权" />
<asp:BoundColumn DataField="fwhbjrs" HeaderText="分委会人数" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">打回</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
