<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.dcpgedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>调查编辑</title>
<script language="javascript">
// 选用户: selmultemp 把编号写回 txtempid1、名称写回 txtempid1mc, 关窗后由 selemp 填入
function selemp1(){if(window.event)window.event.preventDefault();var f=document.forms[0],w=window.open('../WebControl/selmultemp.aspx?type=txtempid1&selempid='+f.txtempid1.value,'selemp','width=700,height=500');
var t=setInterval(function(){if(w.closed){clearInterval(t);f.txtname1.value=f.txtempid1mc.value;f.selemp.click();}},500);}
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>调查编辑</h3>
<asp:TextBox id="txtdcid" runat="server" Visible="False" /><asp:TextBox id="txtdctmid" runat="server" Visible="False" /><asp:TextBox id="txtuserid" runat="server" Visible="False" />
<table>
<tr><td>调查名称</td><td><asp:TextBox id="txtdcmc" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtdcmc" ErrorMessage="请输入调查名称" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>次数</td><td><asp:RadioButtonList id="txtdccs" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">一次</asp:ListItem><asp:ListItem Value="2">不限</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>类别</td><td><asp:DropDownList id="txtdclbid" runat="server"></asp:DropDownList></td></tr>
<tr><td>开始时间</td><td><igtxt:WebDateTimeEdit id="txtdckssj" runat="server" /></td></tr>
<tr><td>结束时间</td><td><igtxt:WebDateTimeEdit id="txtdcjssj" runat="server" /></td></tr>
<tr><td>用户范围</td><td><asp:RadioButtonList id="tdyhfw" runat="server" RepeatDirection="Horizontal" AutoPostBack="True"><asp:ListItem Value="1" Selected="True">全部用户</asp:ListItem><asp:ListItem Value="2">指定用户</asp:ListItem></asp:RadioButtonList> <asp:Button id="btnxzyh" runat="server" Text="选择用户" Enabled="False" CausesValidation="False" /></td></tr>
<tr><td>指定用户</td><td>编号(逗号分隔) <asp:TextBox id="txtempid1" runat="server" /> 姓名 <asp:TextBox id="txtname1" runat="server" /> <input name="txtempid1mc" type="hidden" /><asp:Button id="selemp" runat="server" Text="确定" CausesValidation="False" /><br /><asp:TextBox id="txtdcfw" runat="server" ReadOnly="True" /></td></tr>
<tr><td>建立人</td><td><asp:TextBox id="txtdcjlrenid" runat="server" ReadOnly="True" /> <asp:TextBox id="txtdcjlrxm" runat="server" ReadOnly="True" /><asp:TextBox id="txtdcsx" runat="server" Visible="False" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="lnkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<h4>调查题目</h4>
<table>
<tr><td>题目内容</td><td><asp:TextBox id="txtdctmnr" runat="server" /></td></tr>
<tr><td>题型</td><td><asp:RadioButtonList id="txttmlx" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">单选</asp:ListItem><asp:ListItem Value="2">多选</asp:ListItem></asp:RadioButtonList> <asp:CheckBox id="txtdczdy" runat="server" Text="可填其他意见" /></td></tr>
<tr><td>选项数</td><td><asp:DropDownList id="txtdcdasm" runat="server" AutoPostBack="True"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem Selected="True">4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></td></tr>
<tr id="Tr1" runat="server"><td>选项a</td><td><asp:TextBox id="txtdctmda1" runat="server" /></td></tr>
<tr id="Tr2" runat="server"><td>选项b</td><td><asp:TextBox id="txtdctmda2" runat="server" /></td></tr>
<tr id="Tr3" runat="server"><td>选项c</td><td><asp:TextBox id="txtdctmda3" runat="server" /></td></tr>
<tr id="Tr4" runat="server"><td>选项d</td><td><asp:TextBox id="txtdctmda4" runat="server" /></td></tr>
<tr id="Tr5" runat="server" visible="false"><td>选项e</td><td><asp:TextBox id="txtdctmda5" runat="server" /></td></tr>
<tr id="Tr6" runat="server" visible="false"><td>选项f</td><td><asp:TextBox id="txtdctmda6" runat="server" /></td></tr>
<tr id="Tr7" runat="server" visible="false"><td>选项g</td><td><asp:TextBox id="txtdctmda7" runat="server" /></td></tr>
<tr id="Tr8" runat="server" visible="false"><td>选项h</td><td><asp:TextBox id="txtdctmda8" runat="server" /></td></tr>
<tr id="Tr9" runat="server" visible="false"><td>选项i</td><td><asp:TextBox id="txtdctmda9" runat="server" /></td></tr>
<tr id="Tr10" runat="server" visible="false"><td>选项j</td><td><asp:TextBox id="txtdctmda10" runat="server" /></td></tr>
</table>
<asp:Button id="btnSaveTm" runat="server" Text="保存题目" /> <asp:Button id="btnmodtm" runat="server" Text="修改题目" Visible="False" /> <asp:Button id="btncancelmodtm" runat="server" Text="取消修改" Visible="False" CausesValidation="False" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="dctmid">
<Columns>
<asp:BoundColumn DataField="dctmnr" HeaderText="题目" />
<asp:BoundColumn DataField="dctmda" HeaderText="选项" />
<asp:BoundColumn DataField="dctmlx" HeaderText="题型(1 单选, 2 多选)" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:LinkButton id="cmdTm" runat="server" CommandName="Update" CausesValidation="False">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
