<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_zcinfo" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生注册信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td><td rowspan="4"><asp:Image id="imgPhoto" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="droxb" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList></td>
<td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox id="txtsfzh" runat="server" /></td><td>籍贯</td><td><asp:TextBox id="txtjg" runat="server" /></td></tr>
<tr><td>国别</td><td><asp:DropDownList id="drpgb" runat="server" /></td><td>政治面貌</td><td><asp:DropDownList id="drpzzmm" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="drpmz" runat="server" /></td><td>婚姻状况</td><td><asp:DropDownList id="drphyzk" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="droyx" runat="server" AutoPostBack="True" /></td><td>专业</td><td><asp:DropDownList id="drozy" runat="server" /></td></tr>
<tr><td>研究方向</td><td><asp:TextBox id="txtyjfx" runat="server" /></td><td>导师</td><td><asp:DropDownList id="drods" runat="server" /></td></tr>
<tr><td>学生类别</td><td><asp:DropDownList id="droxslb" runat="server" /></td><td>学位类型</td><td><asp:DropDownList id="droxwlx" runat="server" /></td></tr>
<tr><td>培养类别</td><td><asp:DropDownList id="dropylb" runat="server" /></td><td>入学日期</td><td><igtxt:WebDateTimeEdit id="txtrxrq" runat="server" /></td></tr>
<tr><td><asp:Label id="lblygzdw" runat="server">入学前工作单位</asp:Label></td><td><asp:TextBox id="txtygzdw" runat="server" /></td><td>状态</td><td><asp:Label id="status" runat="server" /></td></tr>
</table>
注册记录
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="termName" HeaderText="学期" /><asp:BoundColumn DataField="zcxq" HeaderText="注册学期" />
<asp:BoundColumn DataField="zcrq" HeaderText="注册日期" /><asp:BoundColumn DataField="zclx" HeaderText="注册类型" />
<asp:TemplateColumn /><asp:TemplateColumn /><%-- 查看时 PageCtrl.EnterCtrl 隐去末两列 --%>
</Columns>
</asp:DataGrid>
</form>
</body></html>
