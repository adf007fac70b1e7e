<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StatusChangeReport" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学籍异动信息查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
异动类别:<asp:DropDownList id="TransferTypeList" runat="server" />
异动日期:<igtxt:WebDateTimeEdit id="txtRqb" runat="server" />-<igtxt:WebDateTimeEdit id="txtRqe" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="ydlb" HeaderText="异动类别" />
<asp:BoundColumn DataField="ydyy" HeaderText="异动原因" />
<asp:BoundColumn DataField="ydwh" HeaderText="异动文号" />
<asp:BoundColumn DataField="ydrq" HeaderText="异动日期" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
