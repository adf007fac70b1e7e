<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xslwkgl" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>学生论文库管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学位类型:<asp:DropDownList id="droxwlx" runat="server" />
年度批次:<asp:DropDownList id="drpndpc" runat="server" />
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxmvalue" runat="server" />
<asp:LinkButton id="cmdQuery" runat="server">查询</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="kwm" HeaderText="刊物" />
<asp:BoundColumn DataField="lwmc" HeaderText="论文名称" />
<asp:BoundColumn DataField="sfdbz" HeaderText="答辩用" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="Linkbutton1" runat="server" CommandName="Update">修改</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
