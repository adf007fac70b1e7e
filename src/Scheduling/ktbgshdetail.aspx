<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ktbgshdetail" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>开题报告详细信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lbltitle" runat="server">开题报告</asp:Label></h3>
<asp:ValidationSummary id="valSum" runat="server" ShowSummary="False" />
<asp:Label id="Label1" runat="server" />
<table>
<tr><td>开题编号</td><td><asp:TextBox id="txtktbh" runat="server" /></td><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /></td></tr>
<tr><td>论文题目</td><td colspan="3"><asp:TextBox id="txtlwtm" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtlwtm" ErrorMessage="论文题目不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>论文类型</td><td><asp:DropDownList id="drplwlx" runat="server" /></td>
<td>题目来源</td><td><asp:DropDownList id="drplwly" runat="server"><asp:ListItem Value="纵向">纵向</asp:ListItem><asp:ListItem Value="横向">横向</asp:ListItem><asp:ListItem Value="自选">自选</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>有无合同</td><td><asp:DropDownList id="drpht" runat="server"><asp:ListItem Value="1">有</asp:ListItem><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList></td>
<td>经费</td><td><asp:TextBox id="txtjf" runat="server" /></td></tr>
<tr><td>开始年月</td><td><asp:TextBox id="txtksrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtksrq" ErrorMessage="开始年月不能为空">*</asp:RequiredFieldValidator></td>
<td>截止年月</td><td><asp:TextBox id="txtjzrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtjzrq" ErrorMessage="截止年月不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>申请开题日期</td><td><asp:TextBox id="txtsqktrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator6" runat="server" ControlToValidate="txtsqktrq" ErrorMessage="申请开题日期不能为空">*</asp:RequiredFieldValidator></td>
<td>开题地点</td><td><asp:TextBox id="txtktdd" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator7" runat="server" ControlToValidate="txtktdd" ErrorMessage="开题地点不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr id="trktrqdd" runat="server"><td colspan="4">开题日期、地点</td></tr>
<tr><td><asp:Label id="lblcxbg" runat="server" Visible="False">重新开题报告</asp:Label></td><td colspan="3"><asp:DropDownList id="drpcxbg" runat="server" Visible="False"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>选题依据</td><td colspan="3"><asp:TextBox id="txtxtyj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>研究内容</td><td colspan="3"><asp:TextBox id="txtyjnr" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>工作计划</td><td colspan="3"><asp:TextBox id="txtgzjh" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>存在困难</td><td colspan="3"><asp:TextBox id="txtczkn" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>解决方法</td><td colspan="3"><asp:TextBox id="txtjjff" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>预期结果</td><td colspan="3"><asp:TextBox id="txtyqjg" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>指导人员</td><td colspan="3"><asp:TextBox id="txtzdry" runat="server" /></td></tr>
<tr><td>出席人数</td><td><asp:TextBox id="txtcxrs" runat="server" /></td><td>同意人数</td><td><asp:TextBox id="txttyrs" runat="server" /></td></tr>
<tr><td>不同意人数</td><td><asp:TextBox id="txtbtyrs" runat="server" /></td><td>组长</td><td><asp:TextBox id="txtzz" runat="server" /></td></tr>
<tr><td>小组组成人员</td><td colspan="3"><asp:TextBox id="txtzcry" runat="server" /></td></tr>
</table>
<table id="HtmlTable" runat="server">
<tr><td>统考外语语种</td><td><asp:TextBox id="txttkwyyz" runat="server" /></td>
<td>成绩</td><td><asp:DropDownList id="drpcj" runat="server"><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txttkwyyz" ErrorMessage="统考外语语种不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>外语考试时间</td><td><igtxt:WebDateTimeEdit id="txttkwysj" runat="server" /></td><td>证书号码</td><td><asp:TextBox id="txttkzshm" runat="server" /></td></tr>
<tr><td>综合考试名称</td><td><asp:TextBox id="txtzhksmc" runat="server" /></td>
<td>成绩</td><td><asp:DropDownList id="drpzhkscj" runat="server"><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="txtzhksmc" ErrorMessage="综合考试名称不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>综合考试时间</td><td><igtxt:WebDateTimeEdit id="txtzhkssj" runat="server" /></td><td>证书号码</td><td><asp:TextBox id="txtzhzshm" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz1" runat="server" /></td></tr>
</table>
<asp:LinkButton id="lnkExit" runat="server" CausesValidation="False">关闭</asp:LinkButton>
</form>
</body></html>
