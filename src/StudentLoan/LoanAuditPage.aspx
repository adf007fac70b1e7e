<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentLoan.LoanAuditPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>助学贷款审核</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年级 <asp:DropDownList id="GradeList" runat="server" /> 困难程度 <asp:DropDownList id="LoanTypeList" runat="server" /> <input id="Image3" type="image" alt="查询" runat="server" /><br>
<asp:LinkButton id="cmdAdd" runat="server">设置困难程度</asp:LinkButton> <asp:LinkButton id="cmddel" runat="server">取消困难程度</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server">审核通过</asp:LinkButton> <asp:LinkButton id="cmddel1" runat="server">审核不通过</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出银行数据</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">导出财务数据</asp:LinkButton> <asp:LinkButton id="Linkbutton3" runat="server">导出上报数据</asp:LinkButton>
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
银行回执 <input id="upFile" type="file" runat="server" /> <asp:Button id="Button1" runat="server" Text="导入" /> <asp:Button id="UpdateDataButton" runat="server" Text="更新贷款信息" />
<asp:Label id="CountLabel" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:HyperLinkColumn HeaderText="姓名" DataTextField="xm" DataNavigateUrlField="xh" DataNavigateUrlFormatString="studentInfo_zxdk.aspx?id={0}" />
<asp:BoundColumn DataField="nj" HeaderText="入学年份" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xl" HeaderText="学历" />
<asp:BoundColumn DataField="kncd" HeaderText="困难程度" />
<asp:BoundColumn DataField="sftg" HeaderText="审核" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
