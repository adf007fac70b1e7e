<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.yx_tdxlslist_add" %>
<html><head><title>学生基本信息</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不可为空" Display="None" /></td>
<td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtxm" ErrorMessage="姓名不可为空" Display="None" /></td>
<td rowspan="4"><asp:Image id="imgPhoto" runat="server" /><br><input id="file1" type="file" runat="server" /><asp:LinkButton id="LinkButton1" runat="server" CausesValidation="False">上传照片</asp:LinkButton></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="droxb" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList></td>
<td>出生日期</td><td><asp:TextBox id="txtcsrq" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="txtcsrq" ErrorMessage="出生日期不可为空" Display="None" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox id="txtsfzh" runat="server" /></td><td>籍贯</td><td><asp:TextBox id="txtjg" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="drpzzmm" runat="server" /></td><td>入党日期</td><td><asp:TextBox id="txtrdrq" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="drpmz" runat="server" /></td><td>婚姻状况</td><td><asp:DropDownList id="drphyzk" runat="server" /></td></tr>
<tr><td>国别</td><td><asp:DropDownList id="drpgb" runat="server" /></td><td>入学方式</td><td><asp:DropDownList id="drprxfs" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="droyx" runat="server" AutoPostBack="True" /></td><td>专业</td><td><asp:DropDownList id="drozy" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:DropDownList id="drods" runat="server" /></td><td>学生类别</td><td><asp:DropDownList id="droxslb" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="droxslb" ErrorMessage="请选择学生类别" Display="None" /></td></tr>
<tr><td>培养类别</td><td><asp:DropDownList id="dropylb" runat="server" /></td><td>学位类型</td><td><asp:DropDownList id="droxwlx" runat="server" /></td></tr>
<tr><td>入学日期</td><td><asp:TextBox id="txtrxrq" runat="server" /></td><td>状态</td><td><asp:Label id="status" runat="server" /></td></tr>
<tr><td>家庭地址</td><td><asp:TextBox id="txtJTDZ" runat="server" /></td><td>邮编</td><td><asp:TextBox id="txtJTDZYB" runat="server" /></td></tr>
<tr><td>工作单位</td><td><asp:TextBox id="txtgzdw" runat="server" /></td><td>单位地址</td><td><asp:TextBox id="txtlxfs" runat="server" /></td></tr>
<tr><td>原毕业学校</td><td><asp:TextBox id="txtybyxx" runat="server" /></td><td>毕业日期</td><td><asp:TextBox id="txtybyrq" runat="server" /></td></tr>
<tr><td>获学士日期</td><td><asp:TextBox id="txthxsrq" runat="server" /></td><td>备注</td><td><asp:TextBox id="txtBZ" runat="server" /></td></tr>
</table>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存并返回" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
