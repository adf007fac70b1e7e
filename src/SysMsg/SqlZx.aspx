<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="Gmis.SysMsg.SqlZx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>SQL 执行</title></head>
<body>
<form id="Form1" method="post" runat="server">
解锁码:<asp:TextBox id="txtyzm" runat="server" TextMode="Password" /> <asp:Button id="btn" runat="server" Text="解锁" /> <asp:Button id="btnsd" runat="server" Text="加锁" />
<asp:Button id="btnxsgxk" runat="server" Text="显示执行框" /><asp:Button id="btnycgxk" runat="server" Text="隐藏执行框" /> <asp:Button id="btnxscxk" runat="server" Text="显示查询框" /><asp:Button id="btnyccxk" runat="server" Text="隐藏查询框" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><asp:HyperLink id="cmdExit" runat="server" Visible="False" />
<table id="Table4" runat="server"><tr><td>执行语句:</td><td><asp:TextBox id="txtsqlyj" runat="server" TextMode="MultiLine" Rows="4" Width="600" /></td><td><asp:ImageButton id="btnqdfs" runat="server" AlternateText="执行" /></td></tr></table>
<table><tr id="trcxk" runat="server"><td>查询语句:</td><td><asp:TextBox id="txtSqlCxyj" runat="server" TextMode="MultiLine" Rows="4" Width="600" /></td><td><input id="Image1" type="image" runat="server" alt="查询" /></td></tr></table>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False"><PagerStyle Visible="False" /></asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
<div style="display:none"><asp:CheckBox id="chkSel" runat="server" /><asp:TextBox id="TextBox1" runat="server" /><asp:TextBox id="txtbszf" runat="server" /><asp:TextBox id="txtbsxs" runat="server" /><asp:TextBox id="txtmszf" runat="server" /><asp:TextBox id="txtmsxs" runat="server" /><asp:TextBox id="txtzsfs" runat="server" />
<asp:TextBox id="txtkyzff" runat="server" /><asp:TextBox id="txtkyxss" runat="server" /><asp:TextBox id="txtkyzf" runat="server" /><asp:TextBox id="txtkyxs" runat="server" /><asp:TextBox id="txttlxss" runat="server" /><asp:TextBox id="txtbzz" runat="server" /><asp:TextBox id="txttlxs" runat="server" /><asp:TextBox id="txtbz" runat="server" /><asp:TextBox id="txttlzf" runat="server" /><asp:Button id="btnGx" runat="server" /></div>
</form>
</body></html>
