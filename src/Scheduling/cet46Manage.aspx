<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.cet46Manager" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>英语四六级报名管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="dlistxq" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" />
语种:<asp:DropDownList id="LanguageList" runat="server" AutoPostBack="True" />
<asp:Label id="QualificationLabel" runat="server">级别:</asp:Label><asp:DropDownList id="QualificationLevelList" runat="server" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<table id="tbedit" runat="server" visible="false"><tr><td></td></tr></table>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="yzmc" HeaderText="语种" />
<asp:BoundColumn DataField="yzjb" HeaderText="级别" />
<asp:BoundColumn DataField="bmrq" HeaderText="报名日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
