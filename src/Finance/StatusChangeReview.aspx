<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Finance.StatusChangeReview" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学籍异动审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 异动类别 <asp:DropDownList id="dlistyd" runat="server" AutoPostBack="True" />
<asp:Label id="YearLabel" runat="server" Visible="False">年限</asp:Label> <asp:DropDownList id="YearDropDown" runat="server" Visible="False" /><br>
<asp:Label id="Label1" runat="server">异动日期</asp:Label> <igtxt:WebDateTimeEdit id="txtRq1" runat="server" /> <asp:Label id="Label2" runat="server">至</asp:Label> <igtxt:WebDateTimeEdit id="txtRq2" runat="server" />
学号 <asp:TextBox id="txtxh" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:RadioButton id="rdosh" runat="server" GroupName="sh" AutoPostBack="True" Checked="True" Text="未审核" /> <asp:RadioButton id="rdosh1" runat="server" GroupName="sh" AutoPostBack="True" Text="已审核" />
<asp:LinkButton id="cmdAdd" runat="server" Visible="False" /> <asp:LinkButton id="lnkToExcel" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblRightID" runat="server" />
<asp:Panel id="Panel1" runat="server" Visible="False"><asp:DataGrid id="dgStudent" runat="server" /></asp:Panel>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="ydlb" HeaderText="异动类别" />
<asp:BoundColumn DataField="ydrq" HeaderText="异动日期" />
<asp:BoundColumn DataField="ydyy" HeaderText="异动原因" />
<asp:BoundColumn DataField="ydwh" HeaderText="异动文号" />
<asp:BoundColumn DataField="tfrq" HeaderText="通知日期" />
<asp:BoundColumn DataField="bz" HeaderText="年限" Visible="False" />
<asp:TemplateColumn HeaderText="审核意见"><ItemTemplate><asp:TextBox id="txtshnr" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "shnr") %>' /> <asp:LinkButton id="linkSH" runat="server" CommandName="Update">审核</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
