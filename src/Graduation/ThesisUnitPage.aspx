<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ThesisUnitPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>盲审论文送审单位</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" Visible="False" /><uc1:SearchNj id="SearchNj1" runat="server" Visible="False" />
送审年度:<asp:TextBox id="txtssnd" runat="server" /> 学号或送审论文编号:<asp:TextBox id="txtSearchInfo" runat="server" />
<asp:TextBox id="txtxh" runat="server" Visible="False" /><asp:Label id="lblcjv" runat="server" /><asp:Label id="lblcj" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="wslwdjrq" HeaderText="登记日期" />
<asp:BoundColumn DataField="wslwbh" HeaderText="送审论文编号" />
<asp:TemplateColumn HeaderText="送审单位"><ItemTemplate><asp:DropDownList id="drpssdw" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="wsdwdm" Visible="False" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSave" runat="server" CommandName="Update">保存</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
