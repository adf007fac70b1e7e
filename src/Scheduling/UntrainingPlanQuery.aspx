<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.UntrainingPlanQuery" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>未提交培养计划查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="CollegeDrop" runat="server" /> 年级:<asp:DropDownList id="GradeDrop" runat="server" />
学生分类:<asp:DropDownList id="CategoryDrop" runat="server">
	<asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="11">11</asp:ListItem><asp:ListItem Value="12">12</asp:ListItem><asp:ListItem Value="13">13</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem>
</asp:DropDownList>
学号:<asp:TextBox id="StudentNoBox" runat="server" />
<asp:RadioButton id="UnsubmittedRadio" runat="server" GroupName="tj" Text="未提交" Checked="True" />
<asp:RadioButton id="SubmittedRadio" runat="server" GroupName="tj" Text="已提交" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="mc" HeaderText="专业" />
<asp:BoundColumn DataField="sjhm" HeaderText="手机号码" />
<asp:BoundColumn DataField="zt" HeaderText="状态" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
