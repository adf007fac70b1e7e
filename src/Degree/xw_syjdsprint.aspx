<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xw_syjdsprint" %>
<html><head><title>学位授予决定书打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位类型:<asp:DropDownList id="cboXWLX" runat="server" />
学位证号从:<asp:TextBox id="txtxwzh1" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtxwzh1" ErrorMessage="请输入起始学位证号">*</asp:RequiredFieldValidator>
到:<asp:TextBox id="txtxwzh2" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtxwzh2" ErrorMessage="请输入截止学位证号">*</asp:RequiredFieldValidator>
模板:<asp:DropDownList id="drpzsmb" runat="server"><asp:ListItem Value="1">硕士模板</asp:ListItem><asp:ListItem Value="2">博士模板</asp:ListItem></asp:DropDownList>
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:Label id="lblRightID" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="jg" HeaderText="籍贯" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="xwzh" HeaderText="学位证号" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="mlmc" HeaderText="门类" />
<asp:BoundColumn DataField="sxwrq" HeaderText="授学位日期" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
