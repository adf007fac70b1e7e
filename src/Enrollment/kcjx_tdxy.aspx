<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.kcjx_tdxy" %>
<html><head><title>课程教学工作量</title></head>
<body><form id="Form1" method="post" runat="server">
<b>课程教学工作量</b><br>
院系:<asp:DropDownList id="drpyx" runat="server" /> 年度:<asp:TextBox id="txtnd" runat="server" Columns="6" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="jsbh" HeaderText="教师编号" />
<asp:BoundColumn DataField="jsxm" HeaderText="教师" />
<asp:BoundColumn DataField="termname" HeaderText="学期" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="xkrs" HeaderText="人数" />
<asp:BoundColumn DataField="bzxs" HeaderText="班型系数" />
<asp:BoundColumn DataField="kcxs" HeaderText="课程系数" />
<asp:BoundColumn DataField="jqxs" HeaderText="加权系数" />
<asp:BoundColumn DataField="gzl" HeaderText="工作量" />
</Columns>
</asp:DataGrid>
</form></body></html>
