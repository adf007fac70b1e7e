<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.BlindReviewRegistrationPage" %>
<html><head><title>盲审论文登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="StudentIdBox" runat="server" /> <input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblMessage" runat="server" /> <asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="wslwbh" HeaderText="送审论文编号" />
<asp:BoundColumn DataField="wslwdjrq" HeaderText="登记日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="mslb" HeaderText="盲审类别" />
<asp:BoundColumn DataField="zt" Visible="False" />
<asp:BoundColumn DataField="sfjf" Visible="False" />
<asp:TemplateColumn HeaderText="交费"><ItemTemplate><asp:CheckBox id="chkjf" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="登记"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">登记</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
