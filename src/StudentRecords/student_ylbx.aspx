<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_ylbx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生医疗保险</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="drpnj" runat="server" /> 院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 专业:<asp:DropDownList id="drpzy" runat="server" AutoPostBack="True" />
学生类别:<asp:DropDownList id="drpxslb" runat="server" AutoPostBack="True" /> 学号:<asp:TextBox id="txtxh" runat="server" />
<igtxt:WebDateTimeEdit id="txtRq1" runat="server" Visible="False" /><igtxt:WebDateTimeEdit id="txtRq2" runat="server" Visible="False" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server" Visible="False" /> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False" /><br>
年度:<asp:TextBox id="txtnd" runat="server" Width="60" /> 金额:<asp:TextBox id="txtje1" runat="server" Width="60" />
开始年月:<asp:TextBox id="txtksny1" runat="server" Width="90" /> 截止年月:<asp:TextBox id="txtjzny1" runat="server" Width="90" />
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="批量更新" />
<asp:Label id="lblRightID" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True" PagerStyle-Visible="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="yx" HeaderText="院系" SortExpression="yx" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="pylb" HeaderText="培养类别" />
<asp:BoundColumn DataField="ksny" HeaderText="开始年月" />
<asp:BoundColumn DataField="jzny" HeaderText="截止年月" />
<asp:BoundColumn DataField="je" HeaderText="金额" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
