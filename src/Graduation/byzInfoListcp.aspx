<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.byzInfoListcp" %>
<html><head><title>毕业证号重排</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="StudentCategoryDrop" runat="server" /> 年度:<asp:DropDownList id="YearDrop" runat="server" />
起始序号:<asp:TextBox id="NumberSuffixBox" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /><br />
<asp:Button id="Button1" runat="server" Text="重新编排" /> 下一毕业证号:<asp:TextBox id="DiplomaNumberBox" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="zydm" HeaderText="专业" />
<asp:BoundColumn DataField="bysj" HeaderText="毕业时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="byzh" HeaderText="毕业证号" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
