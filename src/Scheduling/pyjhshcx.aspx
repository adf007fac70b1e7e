<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyjhshcx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>培养计划审核查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" />
年级:<asp:DropDownList id="drpnj" runat="server" />
学生类别:<asp:DropDownList id="drpxslb" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="10">学历</asp:ListItem><asp:ListItem Value="20">专业学位</asp:ListItem><asp:ListItem Value="30">同等学力</asp:ListItem></asp:DropDownList>
<asp:RadioButton id="rdowsh" runat="server" GroupName="sh" Text="未审" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoysh" runat="server" GroupName="sh" Text="已审" AutoPostBack="True" />
<input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zt" HeaderText="状态" />
<asp:BoundColumn DataField="shrq" HeaderText="审核日期" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
