<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.GraduationNumberPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>毕业证书号查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchStudentCategory id="SearchXlsXslb1" runat="server" /> <uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="txtksxhSearch" runat="server" />至<asp:TextBox id="txtjsxhSearch" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="byzh" HeaderText="毕业证书号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
