<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.jxsSearch" %>
<%@ Register TagPrefix="uc1" TagName="SeachSeljxs" Src="../SeachSeljxs.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>进修生信息查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 专业:<asp:DropDownList id="drpzy" runat="server" /><br />
<uc1:SeachSeljxs id="SeachSel1" runat="server" /><br /><uc1:SeachSeljxs id="SeachSel2" runat="server" /><br />
<uc1:SeachSeljxs id="SeachSel3" runat="server" /><br /><uc1:SeachSeljxs id="SeachSel4" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="bjbh" HeaderText="班级编号" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="jg" HeaderText="籍贯" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" />
<asp:BoundColumn DataField="gzdw" HeaderText="工作单位" />
<asp:BoundColumn DataField="txdz" HeaderText="通讯地址" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
