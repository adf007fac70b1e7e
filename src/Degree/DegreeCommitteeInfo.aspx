<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DegreeCommitteeInfo" %>
<html><head><title>学位评定委员会</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblRightID" runat="server" />
届次:<asp:DropDownList id="degreeUnitDropDown" runat="server" />
<span style="display:none">日期:<asp:TextBox id="txtFDate" runat="server" />至<asp:TextBox id="txtTDate" runat="server" />
<asp:DropDownList id="dropKeyword" runat="server" /><asp:TextBox id="txtKeyword" runat="server" /></span>
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server">新增</asp:LinkButton>
<asp:Button id="Button1" runat="server" Text="新届" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" DataKeyField="xwhbh">
<Columns>
<asp:BoundColumn DataField="xwhbh" HeaderText="编号" SortExpression="xwhbh" />
<asp:BoundColumn DataField="xwhmc" HeaderText="名称" SortExpression="xwhmc" />
<asp:BoundColumn DataField="zxxm" HeaderText="主席" />
<asp:BoundColumn DataField="fzxxm1" HeaderText="副主席" />
<asp:BoundColumn DataField="msxm1" HeaderText="秘书" />
<asp:BoundColumn DataField="zrs" HeaderText="总人数" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="xwhbh" DataNavigateUrlFormatString="DegreeCommitteeAdd.aspx?id={0}&amp;Action=edit" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
