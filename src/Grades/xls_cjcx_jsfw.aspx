<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_cjcx_jsfw" %>
<html><head><title>任课课程学生成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="droxq" runat="server" AutoPostBack="True" /> 课程:<asp:DropDownList id="drpkc" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="xwk1" HeaderText="学位课" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
