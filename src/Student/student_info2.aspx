<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_info2" %>
<%@ Register TagPrefix="uc1" TagName="student_infotab" Src="WebUserControl1.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生入学信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:student_infotab id="student_infotab1" runat="server" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" ReadOnly="True" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>考生来源</td><td><asp:DropDownList id="droksly" runat="server"></asp:DropDownList></td><td>准考证号</td><td><asp:TextBox id="txtzkzh" runat="server" /></td></tr>
<tr><td>入学方式</td><td><asp:DropDownList id="drprxfs" runat="server"></asp:DropDownList></td><td>学习方式</td><td><asp:DropDownList id="drpxxfs" runat="server"></asp:DropDownList></td></tr>
<tr><td>学制</td><td><asp:DropDownList id="drpxz" runat="server"><asp:ListItem Value="">--未选择--</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>2.5</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList></td><td>学习地点</td><td><asp:DropDownList id="drpxxdd" runat="server"></asp:DropDownList></td></tr>
<tr><td>入学前学历</td><td><asp:DropDownList id="drorxqxl" runat="server"></asp:DropDownList></td><td>入学前学位</td><td><asp:DropDownList id="drorxqxw" runat="server"></asp:DropDownList></td></tr>
<tr><td>原毕业学校</td><td><asp:DropDownList id="drpybyxx" runat="server"></asp:DropDownList></td><td>原毕业日期</td><td><igtxt:WebDateTimeEdit id="txtybyrq" runat="server" /></td></tr>
<tr><td>本科毕业证号</td><td><asp:TextBox id="txtbkbyzh" runat="server" /></td><td>本科学位证号</td><td><asp:TextBox id="txtbkxwzh" runat="server" /></td></tr>
<tr><td>获学士学位专业</td><td><asp:TextBox id="txthxszy" runat="server" /></td><td>获学士学位日期</td><td><igtxt:WebDateTimeEdit id="txthxsrq" runat="server" /></td></tr>
<tr><td>学士学位学科门类</td><td><asp:DropDownList id="drphxsxkml" runat="server"></asp:DropDownList></td><td>授学士学位单位</td><td><asp:DropDownList id="drphxsxwdw" runat="server"></asp:DropDownList></td></tr>
<tr><td>获硕士学位单位</td><td><asp:DropDownList id="drohssyx" runat="server"></asp:DropDownList></td><td>获硕士学位专业</td><td><asp:DropDownList id="drohsszy" runat="server"></asp:DropDownList></td></tr>
<tr><td>硕士学位证号</td><td><asp:TextBox id="txthssxwzh" runat="server" /></td><td>获硕士学位日期</td><td><igtxt:WebDateTimeEdit id="txthssxwrq" runat="server" /></td></tr>
<tr><td>家庭地址</td><td><asp:TextBox id="txtJTDZ" runat="server" /></td><td>家庭邮编</td><td><asp:TextBox id="txtJTDZYB" runat="server" /></td></tr>
<tr><td>工作单位地址</td><td><asp:TextBox id="txtdwdz" runat="server" /></td><td>单位邮编</td><td><asp:TextBox id="txtdwyzbm" runat="server" /></td></tr>
<tr><td>工作年限</td><td><asp:TextBox id="txtgznx" runat="server" /></td><td>行政职务</td><td><asp:DropDownList id="drpxzzw" runat="server"></asp:DropDownList></td></tr>
<tr><td>专业技术职务</td><td><asp:DropDownList id="drpjszw" runat="server"></asp:DropDownList></td><td>学籍状态</td><td><asp:Label id="status" runat="server" /></td></tr>
<tr><td>留学人员</td><td><asp:CheckBox id="chklxry" runat="server" /></td><td><asp:Label id="lblsfqf" runat="server">欠费</asp:Label></td><td><asp:CheckBox id="chkqf" runat="server" /></td></tr>
<tr><td><asp:Label id="lblsfwj" runat="server" Visible="False" /><asp:CheckBox id="chkwj" runat="server" Visible="False" /><asp:TextBox id="txtjwzy" runat="server" Visible="False" /><asp:TextBox id="txtlqlb" runat="server" Visible="False" /></td><td></td><td><asp:Label id="lblsfyd" runat="server">学籍异动</asp:Label></td><td><asp:CheckBox id="chkyd" runat="server" /></td></tr>
<tr><td><asp:Label id="lblsfwp" runat="server">单位外聘</asp:Label></td><td><asp:CheckBox id="chkwp" runat="server" /></td><td></td><td><asp:DropDownList id="DropDownList1" runat="server" Visible="False"></asp:DropDownList></td></tr>
</table>
<table id="tblzyxws" runat="server"><tr><td></td></tr></table>
<table id="tbltdxls" runat="server"><tr><td></td></tr></table>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" Visible="False"><Columns><asp:BoundColumn DataField="xh" HeaderText="学号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /></Columns></asp:DataGrid>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存并退出" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
