<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.PostAssessmentPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>岗位考核</title>
<script type="text/javascript">function ItemNumKeyPress(){ var k=event.keyCode; if((k<48||k>57)&&k!=46) event.returnValue=false; }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="drpTerm" runat="server" /> 岗位类型:<asp:DropDownList id="drpPostType" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" />
<asp:RadioButton id="rdosh1" runat="server" GroupName="sh" Text="未考核" Checked="True" AutoPostBack="True" /><asp:RadioButton id="rdosh" runat="server" GroupName="sh" Text="已考核" AutoPostBack="True" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="gwlb" HeaderText="岗位类型" />
<asp:BoundColumn DataField="gwxx" HeaderText="岗位信息" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:BoundColumn DataField="status1" HeaderText="状态码" />
<asp:BoundColumn DataField="status" HeaderText="状态" />
<asp:TemplateColumn HeaderText="考核"><ItemTemplate><asp:LinkButton id="LinkUpdate" runat="server" CommandName="Update">考核</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="gwid" Visible="False" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
