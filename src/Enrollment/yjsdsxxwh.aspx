<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.yjsdsxxwh" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>导师信息维护</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师信息维护</b> <asp:Label id="lblRightID" runat="server" /><br>
<uc1:SearchYx id="SearchYx1" runat="server" />
从事专业:<asp:DropDownList id="Drpsxzy" runat="server" />
在岗情况:<asp:DropDownList id="drpzzxx" runat="server"><asp:ListItem Value="">--全部--</asp:ListItem><asp:ListItem Value="1">在岗</asp:ListItem><asp:ListItem Value="2">退休</asp:ListItem><asp:ListItem Value="3">调离</asp:ListItem><asp:ListItem Value="4">出国</asp:ListItem><asp:ListItem Value="5">过世</asp:ListItem><asp:ListItem Value="6">其他</asp:ListItem></asp:DropDownList>
导师类别:<asp:DropDownList id="drpdslb" runat="server"><asp:ListItem Value="">--全部--</asp:ListItem><asp:ListItem Value="1">博士生导师</asp:ListItem><asp:ListItem Value="2">硕士生导师</asp:ListItem></asp:DropDownList><br>
<uc1:SeachSel id="SeachSel1" runat="server" /> <asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatLayout="Flow" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" DataKeyField="dsbh">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xbm" HeaderText="性别" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="jszc" HeaderText="职称" />
<asp:BoundColumn DataField="zgxw" HeaderText="最高学位" />
<asp:BoundColumn DataField="sfzg" HeaderText="在岗情况" />
<asp:BoundColumn DataField="dslb" HeaderText="导师类别" />
<asp:BoundColumn DataField="pzsdny" HeaderText="批准硕导年月" />
<asp:BoundColumn DataField="pzbdny" HeaderText="批准博导年月" />
<asp:BoundColumn DataField="cszym" HeaderText="从事专业" />
<asp:BoundColumn DataField="cszym1" HeaderText="从事专业2" />
<asp:BoundColumn DataField="sxzy" HeaderText="所学专业" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form></body></html>
