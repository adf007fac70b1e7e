<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ThesisDefenseListPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchZyxwsXslb" Src="../SearchZyxwsXslb.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>专业学位论文答辩信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchZyxwsXslb id="SearchZyxwsXslb1" runat="server" /> <uc1:SearchYxZy1 id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br />
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxmvalue" runat="server" />
<asp:RadioButtonList id="droStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">未答辩</asp:ListItem><asp:ListItem Value="1">已答辩</asp:ListItem></asp:RadioButtonList>
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:HyperLinkColumn DataTextField="xh" DataNavigateUrlField="xh" DataNavigateUrlFormatString="xls_lwdbxxedit.aspx?id={0}&amp;exit=zyxws" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xslb" HeaderText="学生类别" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="dbrq" HeaderText="答辩日期" />
<asp:BoundColumn DataField="cjbjs" HeaderText="参加表决" />
<asp:BoundColumn DataField="tys" HeaderText="同意" />
<asp:BoundColumn DataField="qqs" HeaderText="弃权" />
<asp:BoundColumn DataField="fds" HeaderText="反对" />
<asp:BoundColumn DataField="jl" HeaderText="结论" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
