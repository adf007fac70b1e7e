<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.StudentEvaluationSearch" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>学生综合测评查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="txtBxh" runat="server" />至<asp:TextBox id="txtExh" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="dyf1" HeaderText="德育一" />
<asp:BoundColumn DataField="dyf2" HeaderText="德育二" />
<asp:BoundColumn DataField="zyf1" HeaderText="智育一" />
<asp:BoundColumn DataField="zyf2" HeaderText="智育二" />
<asp:BoundColumn DataField="tyf" HeaderText="体育" />
<asp:BoundColumn DataField="shhdf1" HeaderText="社会活动一" />
<asp:BoundColumn DataField="shhdf2" HeaderText="社会活动二" />
<asp:BoundColumn DataField="zhdf" HeaderText="综合得分" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
