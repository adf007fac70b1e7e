<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.ResearchAssistantGrantPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>助研管理</title>
<script type="text/javascript">function ItemNumKeyPress(){ var k=event.keyCode; if((k<48||k>57)&&k!=46) event.returnValue=false; }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:TextBox id="YearTextBox" runat="server" /> 学期:<asp:DropDownList id="TermList" runat="server" AutoPostBack="True" /> 岗位类型:<asp:DropDownList id="PositionTypeList" runat="server" />
院系:<asp:DropDownList id="DepartmentList" runat="server" /> 年级:<asp:DropDownList id="GradeList" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /> <asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="lx" HeaderText="类型" />
<asp:TemplateColumn HeaderText="用工单位"><ItemTemplate><asp:TextBox id="txtygdw" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ygdw") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="银行卡号"><ItemTemplate><asp:TextBox id="txtyhkh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yhkh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox id="txtje" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
