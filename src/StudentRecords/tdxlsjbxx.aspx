<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.tdxlsjbxx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>同等学力人员基本信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">同等学力人员基本信息</asp:Label>
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不可为空" Display="None" /></td>
<td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtxm" ErrorMessage="姓名不可为空" Display="None" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="drpyx" ErrorMessage="请选择院系" Display="None" /></td>
<td>专业</td><td><asp:DropDownList id="drpzy" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="drpxb" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList></td>
<td>出生日期</td><td><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox id="txtsfzh" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="txtsfzh" ErrorMessage="身份证号不可为空" Display="None" /></td>
<td>籍贯</td><td><asp:TextBox id="txtjg" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="drpzzmm" runat="server" /></td><td>民族</td><td><asp:DropDownList id="drpmz" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:DropDownList id="drpds" runat="server" /></td><td>工作单位</td><td><asp:TextBox id="txtgzdw" runat="server" /></td></tr>
<tr><td>家庭地址</td><td><asp:TextBox id="txtjtdz" runat="server" /></td><td>邮政编码</td><td><asp:TextBox id="txtyzbm" runat="server" /></td></tr>
<tr><td>原毕业学校</td><td><asp:TextBox id="txtybyyx" runat="server" /></td><td>毕业日期</td><td><asp:TextBox id="txtybyrq" runat="server" /></td></tr>
<tr><td>获学士专业</td><td><asp:TextBox id="txthxszy" runat="server" /></td><td>文化程度</td><td><asp:DropDownList id="drpwhcd" runat="server" /></td></tr>
<tr><td>入学前学位</td><td><asp:DropDownList id="drphdxw" runat="server" /></td><td>学生类别</td><td><asp:DropDownList id="drpxslb" runat="server" /></td></tr>
<tr><td>年级</td><td><asp:TextBox id="txtnj" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="txtnj" ErrorMessage="年级不可为空" Display="None" /></td>
<td>入学日期</td><td><igtxt:WebDateTimeEdit id="drprxrq" runat="server" /></td></tr>
<tr><td>学位类型</td><td><asp:DropDownList id="drpxwlx" runat="server" /></td>
<td>状态</td><td><asp:RadioButton id="rdozx" runat="server" GroupName="zt" Text="在学" Checked="True" /><asp:RadioButton id="rdocd" runat="server" GroupName="zt" Text="出档" /></td></tr>
<tr id="tr1" runat="server"><td>统考外语语种</td><td><asp:TextBox id="txttkwyyz" runat="server" /></td><td>外语成绩</td><td><asp:DropDownList id="drpcj" runat="server"><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></td></tr>
<tr id="tr2" runat="server"><td>外语考试时间</td><td><igtxt:WebDateTimeEdit id="drptkwysj" runat="server" /></td><td>外语证书号码</td><td><asp:TextBox id="txttkzshm" runat="server" /></td></tr>
<tr id="tr3" runat="server"><td>综合考试名称</td><td><asp:TextBox id="txtzhksmc" runat="server" /></td><td>综合考试成绩</td><td><asp:DropDownList id="drpzhkscj" runat="server"><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></td></tr>
<tr id="tr4" runat="server"><td>综合考试时间</td><td><igtxt:WebDateTimeEdit id="drpzhkssj" runat="server" /></td><td>综合证书号码</td><td><asp:TextBox id="txtzhzshm" runat="server" /></td></tr>
<tr id="tr5" runat="server"><td>备注</td><td colspan="3"><asp:TextBox id="txtbz1" runat="server" /></td></tr>
<tr id="tr6" runat="server"><td colspan="4">学位论文</td></tr>
<tr id="tr7" runat="server"><td>论文题目</td><td colspan="3"><asp:TextBox id="txtlwtm" runat="server" /></td></tr>
<tr id="tr8" runat="server"><td>主题词</td><td colspan="3"><asp:TextBox id="txtlwztc" runat="server" /></td></tr>
<tr id="tr9" runat="server"><td>开始日期</td><td><asp:TextBox id="ksrq" runat="server" /></td><td>截止日期</td><td><asp:TextBox id="jzrq" runat="server" /></td></tr>
<tr id="tr10" runat="server"><td>答辩日期</td><td colspan="3"><asp:TextBox id="dbrq" runat="server" /></td></tr>
<tr id="tr11" runat="server"><td>论文摘要</td><td colspan="3"><asp:TextBox id="txtlwzy" runat="server" /></td></tr>
<tr id="tr12" runat="server"><td colspan="4">发表论文 <asp:Label id="lblNum" runat="server" /></td></tr>
</table>
<table id="Table1" runat="server"><tr><td>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="LWMC" HeaderText="论文名称" /><asp:BoundColumn DataField="KWM" HeaderText="刊物" /><asp:BoundColumn DataField="KWJH" HeaderText="卷号" />
<asp:BoundColumn DataField="FBNH" HeaderText="年" /><asp:BoundColumn DataField="FBQH" HeaderText="期" /><asp:BoundColumn DataField="ZZPM" HeaderText="排名" />
<asp:BoundColumn DataField="KSYS" HeaderText="起页" /><asp:BoundColumn DataField="JSYS" HeaderText="止页" /><asp:BoundColumn DataField="FBNB" HeaderText="发表类别" />
<asp:BoundColumn DataField="SLQK" HeaderText="收录" /><asp:BoundColumn DataField="fbqk" HeaderText="发表情况" /><asp:BoundColumn DataField="BZ" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</td></tr></table>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="lnkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
