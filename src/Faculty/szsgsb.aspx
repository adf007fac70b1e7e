<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.szsgsb" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>岗位申报</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="drpxq" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" />
<asp:RadioButton id="rdosh1" runat="server" GroupName="sh" Text="未审核" Checked="True" AutoPostBack="True" /><asp:RadioButton id="rdosh" runat="server" GroupName="sh" Text="已审核" AutoPostBack="True" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /> <asp:LinkButton id="cmdAdd" runat="server">申报岗位</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="gwid">
<Columns>
<asp:BoundColumn DataField="gwid" HeaderText="编号" />
<asp:BoundColumn DataField="gwlb" HeaderText="岗位类型" />
<asp:BoundColumn DataField="termcode" HeaderText="学期" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="gwxx" HeaderText="岗位信息" />
<asp:BoundColumn DataField="yqrs" HeaderText="需求人数" />
<asp:BoundColumn DataField="gwksrq" HeaderText="聘用开始" />
<asp:BoundColumn DataField="gwjzrq" HeaderText="聘用截止" />
<asp:BoundColumn DataField="fbrq" HeaderText="申报日期" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
