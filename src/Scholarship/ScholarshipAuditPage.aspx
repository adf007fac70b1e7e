<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.ScholarshipAuditPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>助研津贴审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年级:<asp:DropDownList id="GradeDrop" runat="server" /> 学生类别:<asp:DropDownList id="StudentTypeDrop" runat="server" /> 津贴类别:<asp:DropDownList id="ScholarshipTypeDrop" runat="server" /><br />
学号:<asp:TextBox id="StudentIdBox" runat="server" /> 导师:<asp:TextBox id="TutorIdBox" runat="server" AutoPostBack="True" /><asp:DropDownList id="TutorDrop" runat="server" />
<asp:RadioButton id="AllRadio" runat="server" GroupName="sh" Text="全部" Checked="True" AutoPostBack="True" /><asp:RadioButton id="rdowsh" runat="server" GroupName="sh" Text="未审核" AutoPostBack="True" /><asp:RadioButton id="rdoysh" runat="server" GroupName="sh" Text="已审核" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="jtlbmc" HeaderText="津贴类别" />
<asp:BoundColumn DataField="kssj" HeaderText="开始年月" />
<asp:BoundColumn DataField="jssj" HeaderText="结束年月" />
<asp:BoundColumn DataField="yfcje" HeaderText="应发金额" />
<asp:BoundColumn DataField="hjcje" HeaderText="核减金额" />
<asp:BoundColumn DataField="kh" HeaderText="卡号" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:BoundColumn DataField="shbj" HeaderText="审核标记" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="Linkbutton1" runat="server" CommandName="Update">审核</asp:LinkButton><asp:LinkButton id="Linkbutton2" runat="server" CommandName="Delete">取消审核</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
