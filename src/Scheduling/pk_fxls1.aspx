<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pk_fxls1" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>专业学位排课情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="drpxq" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
