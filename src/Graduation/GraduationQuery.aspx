<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.GraduationQuery" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>应毕业生查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchStudentCategory id="SearchXlsXslb1" runat="server" /> <uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xslb" HeaderText="学生类别" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
