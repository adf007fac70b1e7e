<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ThesisBlindReviewListPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>学位论文盲审报送表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" Visible="False" /><uc1:SearchNj id="SearchNj1" runat="server" Visible="False" />
登记日期:<asp:TextBox id="txtksrq" runat="server" />至<asp:TextBox id="txtjzrq" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="wslwbh" HeaderText="送审论文编号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="djrq" HeaderText="登记日期" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
