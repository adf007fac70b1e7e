<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.EquivalentDegreeApplicationReview" %>
<html><head><title>同等学力人员申请审核</title>
<script type="text/javascript">
function ItemNumKeyPress() { }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
申请日期:<asp:TextBox id="txtfdate" runat="server" />至<asp:TextBox id="txtedate" runat="server" />
姓名:<asp:TextBox id="NameBox" runat="server" /> 身份证号:<asp:TextBox id="IdNumberBox" runat="server" /> 申请号:<asp:TextBox id="ApplicationIdBox" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="sqid" HeaderText="申请号" SortExpression="sqid" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" SortExpression="sqrq" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="gzdw" HeaderText="工作单位" />
<asp:BoundColumn DataField="ybyyx" HeaderText="毕业学校" />
<asp:BoundColumn DataField="xl" HeaderText="学历" />
<asp:BoundColumn DataField="ybyrq" HeaderText="毕业日期" />
<asp:BoundColumn DataField="xw" HeaderText="学位" />
<asp:BoundColumn DataField="hxszy" HeaderText="学士专业" />
<asp:BoundColumn DataField="zy" HeaderText="申请专业" SortExpression="zy" />
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:TextBox id="TextBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
