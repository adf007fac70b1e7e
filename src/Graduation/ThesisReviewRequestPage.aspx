<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ThesisReviewRequestPage" %>
<html><head><title>论文评审清单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DropDownList id="DeptDropDown" runat="server" Visible="False" />
送审单位:<asp:DropDownList id="SubmitUnitDropDown" runat="server" />
登记日期:<asp:TextBox id="StartDateTextBox" runat="server" />至<asp:TextBox id="EndDateTextBox" runat="server" /><asp:CheckBox id="DateRangeCheckBox" runat="server" Text="不限日期" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" /> <asp:Label id="StatusLabel" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="wslwbh" HeaderText="送审论文编号" />
<asp:BoundColumn DataField="xkzy" HeaderText="学科专业" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
