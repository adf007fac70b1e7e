<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_info6" %>
<%@ Register TagPrefix="uc1" TagName="student_infotab" Src="WebUserControl1.ascx" %>
<html><head><title>学生联系方式及学籍异动</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:student_infotab id="student_infotab1" runat="server" />
<table>
<tr><td>联系电话</td><td><asp:TextBox id="txtLXDH" runat="server" /></td><td>手机</td><td><asp:TextBox id="txtSJHM" runat="server" /></td></tr>
<tr><td>E-mail</td><td><asp:TextBox id="txtEMAIL" runat="server" /></td><td>联系地址</td><td><asp:TextBox id="txtLXDZ" runat="server" /></td></tr>
<tr><td>宿舍电话</td><td><asp:TextBox id="txtSSDH" runat="server" /></td><td>家庭电话</td><td><asp:TextBox id="txtJTDH" runat="server" /></td></tr>
<tr><td>工作单位</td><td><asp:TextBox id="txtGZDW" runat="server" /></td><td>当前学期</td><td><asp:TextBox id="txtXQBH" runat="server" /><asp:Label id="lblMsg" runat="server" Visible="False">未注册当前学期</asp:Label></td></tr>
<tr><td>爱好</td><td><asp:TextBox id="txtAH" runat="server" /></td><td>特长</td><td><asp:TextBox id="txtTC" runat="server" /></td></tr>
</table>
<h4>学籍异动</h4>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="ydlb" HeaderText="异动类别" />
<asp:BoundColumn DataField="ydyy" HeaderText="异动原因" />
<asp:BoundColumn DataField="ydrq" HeaderText="异动日期" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="mc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
