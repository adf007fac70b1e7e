<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.pk_jxs" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>进修生排课</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 课程编号:<asp:TextBox id="txtkcbh" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">新增</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" /> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True" PageSize="14">
<Columns>
<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="rnrs" HeaderText="容纳人数" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="pk_jxsedit.aspx?id={0}" HeaderText="修改" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
