<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.TeachingWorkloadReport" %>
<html><head><title>研究生指导教学工作量</title></head>
<body><form id="Form1" method="post" runat="server">
<b>研究生指导教学工作量</b><br>
院系:<asp:DropDownList id="CollegeList" runat="server" /> 年度:<asp:TextBox id="txtnd" runat="server" Columns="6" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="ynjrs" HeaderText="一年级" />
<asp:BoundColumn DataField="enjrs" HeaderText="二年级" />
<asp:BoundColumn DataField="snjrs" HeaderText="三年级" />
<asp:BoundColumn DataField="gzl" HeaderText="工作量" />
</Columns>
</asp:DataGrid>
</form></body></html>
