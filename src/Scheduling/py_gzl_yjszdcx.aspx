<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.py_gzl_yjszdcx" %>
<html><head><title>研究生指导工作量查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" /> 年度:<asp:TextBox id="txtnd" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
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
</form>
</body></html>
