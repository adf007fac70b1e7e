<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GradeImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>公共课成绩上传</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
学期:<asp:DropDownList id="TermDropDown" runat="server" />
文件:<input id="file1" type="file" runat="server" />
<asp:Button id="ImportButton" runat="server" Text="导入" /> <asp:Button id="Button1" runat="server" Text="模板" />
<asp:Button id="ShowPendingButton" runat="server" Text="验证数据" /> <asp:Button id="TransferButton" runat="server" Text="转入成绩库" Enabled="False" />
<asp:ImageButton id="btnClear" runat="server" AlternateText="清除临时数据" />
<asp:Button id="ShowErrorsButton" runat="server" Text="隐藏导入结果" /> <asp:Button id="ShowRecordsButton" runat="server" Text="显示导入结果" Visible="False" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="termcode" HeaderText="学期" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="bjid" HeaderText="开课班" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xwk" HeaderText="学位课" />
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgData1" runat="server" Visible="False" />
<webdiyer:AspNetPager id="pager" runat="server" Visible="False" />
</form>
</body></html>
