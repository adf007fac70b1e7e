<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DisciplineBuild.TutorInfo.dssdxsSearch" %>
<html><head><title>导师所带学生查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系 <asp:DropDownList id="DepartmentList" runat="server" AutoPostBack="True" /> 导师 <asp:DropDownList id="drods" runat="server" />
<asp:RadioButtonList id="StatusList" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">在校</asp:ListItem><asp:ListItem Value="2">毕业</asp:ListItem></asp:RadioButtonList>
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="byzh" HeaderText="毕业证号" />
<asp:BoundColumn DataField="xwzh" HeaderText="学位证号" />
<asp:BoundColumn DataField="fpdw" HeaderText="分配单位" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
