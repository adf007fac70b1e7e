<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ssgl.StudentDormAssignedList" %>
<html><head><title>宿舍已分配学生</title></head>
<body>
<form id="Form1" method="post" runat="server">
宿舍楼 <asp:DropDownList id="drpssl" runat="server" AutoPostBack="True" /> 宿舍类别 <asp:DropDownList id="drpsslb" runat="server" AutoPostBack="True" /> 宿舍 <asp:DropDownList id="drpss" runat="server" />
<asp:TextBox id="txtfpxh" runat="server" Visible="False" /> <input id="Image2" type="image" alt="查询" runat="server" />
<asp:Button id="btndel" runat="server" Text="删除" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="ss" HeaderText="宿舍" />
<asp:BoundColumn DataField="ksrq" HeaderText="开始日期" />
<asp:BoundColumn DataField="jzrq" HeaderText="截止日期" />
<asp:BoundColumn DataField="fybz" HeaderText="费用标准" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
