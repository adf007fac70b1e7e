<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.zcgl.xszcmdcx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生注册名单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年级 <asp:DropDownList id="drpnj" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
学生类别 <asp:DropDownList id="drpxslb" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="10">学历研究生</asp:ListItem><asp:ListItem Value="20">专业学位研究生</asp:ListItem><asp:ListItem Value="30">同等学力</asp:ListItem></asp:DropDownList>
学号 <asp:TextBox id="txtksxh" runat="server" /> 至 <asp:TextBox id="txtjsxh" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" /> (★ 正常注册, ● 院系注册)
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="mc" HeaderText="专业" />
<asp:BoundColumn DataField="zcxq1" HeaderText="1" />
<asp:BoundColumn DataField="zcxq2" HeaderText="2" />
<asp:BoundColumn DataField="zcxq3" HeaderText="3" />
<asp:BoundColumn DataField="zcxq4" HeaderText="4" />
<asp:BoundColumn DataField="zcxq5" HeaderText="5" />
<asp:BoundColumn DataField="zcxq6" HeaderText="6" />
<asp:BoundColumn DataField="zcxq7" HeaderText="7" />
<asp:BoundColumn DataField="zcxq8" HeaderText="8" />
<asp:BoundColumn DataField="zcxq9" HeaderText="9" />
<asp:BoundColumn DataField="zcxq10" HeaderText="10" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
