<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.englistArchiveMarkInput" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>英语档案成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
考期:<asp:DropDownList id="dlistxq" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" /> 学号:<asp:TextBox id="txtstudentCode" runat="server" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">生成档案成绩</asp:LinkButton> <asp:LinkButton id="Linkbutton3" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="zkzh" HeaderText="准考证号" />
<asp:BoundColumn DataField="kscj" HeaderText="考试成绩" />
<asp:BoundColumn DataField="cxcj" HeaderText="档案成绩" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
