<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DiscussionStatsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>分委员会讨论材料统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位分委员会:<asp:DropDownList id="DegreeUnitDrop" runat="server" AutoPostBack="True" />
年度:<asp:DropDownList id="YearDrop" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="BatchDrop" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="TypeDrop" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="yxxf" HeaderText="有效学分" />
<asp:BoundColumn DataField="yxxf1" HeaderText="总学分" />
<asp:BoundColumn DataField="zgf" HeaderText="最高分" />
<asp:BoundColumn DataField="zdf" HeaderText="最低分" />
<asp:BoundColumn DataField="pjf" HeaderText="平均分" />
<asp:BoundColumn DataField="lwdbcj" HeaderText="答辩成绩" />
<asp:BoundColumn DataField="dbwyhcjrs" HeaderText="答辩委员会参加" />
<asp:BoundColumn DataField="dbwyhtyrs" HeaderText="同意" />
<asp:BoundColumn DataField="dbwyhbtyrs" HeaderText="不同意" />
<asp:BoundColumn DataField="dbwyhqqrs" HeaderText="弃权" />
<asp:BoundColumn DataField="xwsyyf" HeaderText="答辩委员会建议" />
<asp:BoundColumn DataField="ydrs" HeaderText="应到" />
<asp:BoundColumn DataField="cxrs" HeaderText="出席" />
<asp:BoundColumn DataField="tyrs" HeaderText="同意" />
<asp:BoundColumn DataField="btyrs" HeaderText="不同意" />
<asp:BoundColumn DataField="qqrs" HeaderText="弃权" />
<asp:BoundColumn DataField="xwsyyf1" HeaderText="分委员会建议" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
