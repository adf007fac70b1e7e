<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.dcpglist1" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>课程评教管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>课程评教管理</h3>
开始时间 <asp:TextBox id="kssj" runat="server" /> 结束时间 <asp:TextBox id="jssj" runat="server" /> <input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:LinkButton id="cmdAdd" runat="server">新建评教</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">全部删除</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server" Visible="False">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<br />所选评教的开始时间 <asp:TextBox id="kssj1" runat="server" /> 结束时间 <asp:TextBox id="jssj1" runat="server" /> <asp:Button id="Button1" runat="server" Text="更改时间" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="dcid" AllowPaging="True" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="dcid" HeaderText="编号" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="dclx" HeaderText="种类" />
<asp:BoundColumn DataField="dcmc" HeaderText="课程" />
<asp:BoundColumn DataField="dccs" HeaderText="参加次数" />
<asp:BoundColumn DataField="dclbid" HeaderText="类别" />
<asp:BoundColumn DataField="dcsx" HeaderText="状态" />
<asp:BoundColumn DataField="dckssj" HeaderText="开始时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dcjssj" HeaderText="结束时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dcsyxs" HeaderText="显示结果" />
<asp:HyperLinkColumn Text="修改" HeaderText="修改" DataNavigateUrlField="dcid" DataNavigateUrlFormatString="dcpgedit1.aspx?id={0}" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="linkDel" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
