<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.fwhlrxx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>分委员会讨论信息录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位分委员会:<asp:DropDownList id="drpxwhdm" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="droxwlx" runat="server" AutoPostBack="True" />
年度:<asp:DropDownList id="drpnf" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="drppc" runat="server" AutoPostBack="True" />
<asp:RadioButton id="rdowtl" runat="server" GroupName="tl" Text="未讨论" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoytl" runat="server" GroupName="tl" Text="已讨论" AutoPostBack="True" /><br>
应到人数:<asp:Label id="lblydrs" runat="server" /> 出席人数:<asp:TextBox id="txtcxrs" runat="server" /> 同意人数:<asp:TextBox id="txttyrs" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="ndpc" HeaderText="年度批次" />
<asp:BoundColumn DataField="zt" HeaderText="状态" />
<asp:TemplateColumn HeaderText="录入"><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Update">录入</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
