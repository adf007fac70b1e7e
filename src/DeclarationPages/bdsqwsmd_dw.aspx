<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bdsqwsmd_dw" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>博士导师申请外审单位</title></head>
<body><form id="Form1" method="post" runat="server">
<b>博士导师申请外审单位</b> <asp:Label id="lblNum" runat="server" /><br>
<span style="display:none"><uc1:SearchYxZy id="SearchYxZy1" runat="server" /><uc1:SearchNj id="SearchNj1" runat="server" /><asp:TextBox id="txtxh" runat="server" /><asp:Label id="lblcjv" runat="server" /><asp:Label id="lblcj" runat="server" /></span>
申请年度:<asp:DropDownList id="drpnd" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:RadioButton id="rdojsh" runat="server" GroupName="dy" Text="结算单" Checked="True" />
<asp:RadioButton id="rdofdw" runat="server" GroupName="dy" Text="分单位名单" />
<asp:LinkButton id="cmdRefresh" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="wsdwdm" HeaderText="单位代码" />
<asp:BoundColumn DataField="dwmc" HeaderText="单位名称" />
<asp:BoundColumn DataField="psf" HeaderText="费用" />
<asp:BoundColumn DataField="glfbz" HeaderText="管理费标准" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
