<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.EmploymentSearch" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>研究生就业信息查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxmvalue" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="LinkButton1" runat="server">查询</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="gzdw" HeaderText="工作单位" />
<asp:BoundColumn DataField="dwdz" HeaderText="单位地址" />
<asp:BoundColumn DataField="yzbm" HeaderText="邮政编码" />
<asp:BoundColumn DataField="lxdh" HeaderText="联系电话" />
<asp:BoundColumn DataField="dwlb" HeaderText="单位类别" />
<asp:BoundColumn DataField="djrq" HeaderText="登记日期" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
