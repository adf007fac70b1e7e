<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_ylbxcx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生医疗保险查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="drpnd" runat="server" /> 年级:<asp:DropDownList id="drpnj" runat="server" /> 院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 专业:<asp:DropDownList id="drpzy" runat="server" AutoPostBack="True" />
学生类别:<asp:DropDownList id="drpxslb" runat="server" AutoPostBack="True" /> 学号:<asp:TextBox id="txtxh" runat="server" />
<igtxt:WebDateTimeEdit id="txtRq1" runat="server" Visible="False" /><igtxt:WebDateTimeEdit id="txtRq2" runat="server" Visible="False" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="LinkButton1" runat="server">保存</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdAdd" runat="server" Visible="False" />
<asp:TextBox id="txtnd" runat="server" Visible="False" /><asp:TextBox id="txtje1" runat="server" Visible="False" /><asp:TextBox id="txtksny1" runat="server" Visible="False" /><asp:TextBox id="txtjzny1" runat="server" Visible="False" /><asp:ImageButton id="ImageButton1" runat="server" Visible="False" />
<asp:Label id="lblRightID" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True" PagerStyle-Visible="False">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><%# Container.ItemIndex + 1 %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="nd" HeaderText="年度" SortExpression="nd" />
<asp:BoundColumn DataField="yx" HeaderText="院系" SortExpression="yx" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="pylb" HeaderText="培养类别" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:TemplateColumn HeaderText="开始年月"><ItemTemplate><asp:TextBox id="txtksny" runat="server" Width="90" Text='<%# DataBinder.Eval(Container.DataItem, "ksny") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="截止年月"><ItemTemplate><asp:TextBox id="txtjzny" runat="server" Width="90" Text='<%# DataBinder.Eval(Container.DataItem, "jzny") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox id="txtje" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "je") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
