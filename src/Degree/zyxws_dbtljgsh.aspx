<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.zyxws_dbtljgsh" %>
<%@ Register TagPrefix="uc1" TagName="SearchZyxwsXslb" Src="../SearchZyxwsXslb.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>专业学位答辩讨论结果审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchZyxwsXslb id="SearchXlsXslb1" runat="server" /> <uc1:SearchYxZy1 id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br>
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxmvalue" runat="server" />
<asp:RadioButtonList id="drostatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xslb" HeaderText="学生类别" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="dbrq" HeaderText="答辩日期" />
<asp:BoundColumn DataField="cjbjs" HeaderText="参加表决" />
<asp:BoundColumn DataField="tys" HeaderText="同意" />
<asp:BoundColumn DataField="jl" HeaderText="审核" />
<asp:HyperLinkColumn Text="审核" DataNavigateUrlField="xh" DataNavigateUrlFormatString="dbtljgsh.aspx?id={0}&amp;exit=zyxws" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="xh" DataNavigateUrlFormatString="dbtljgxg.aspx?id={0}&amp;exit=zyxws" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
