<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_zycjdprint" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchXq" Src="../SearchXq.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>学生课程成绩单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchXq id="Searchterm1" runat="server" /> <uc1:SearchStudentCategory id="SearchXlsXslb1" runat="server" /><br>
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br>
课程编号:<asp:TextBox id="txtkcbh" runat="server" Width="90" />
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="termcode" HeaderText="学期" SortExpression="termcode" />
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="mc" HeaderText="专业" SortExpression="mc" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" SortExpression="cj" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
