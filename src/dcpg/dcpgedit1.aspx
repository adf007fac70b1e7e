<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.dcpgedit1" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>课程评教编辑</title>
<script language="javascript">
// 选课程: CourseSelectPage 把编号写回 txtempid1、名称写回 txtempid1mc, 关窗后由 selemp 填入
function selemp1(){if(window.event)window.event.preventDefault();var f=document.forms[0],w=window.open('../WebControl/CourseSelectPage.aspx?type=txtempid1&selempid='+f.txtempid1.value,'selemp','width=700,height=500');
var t=setInterval(function(){if(w.closed){clearInterval(t);f.txtname1.value=f.txtempid1mc.value;f.selemp.click();}},500);}
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>课程评教编辑</h3>
<asp:TextBox id="SurveyIdBox" runat="server" Visible="False" /><asp:TextBox id="QuestionIdBox" runat="server" Visible="False" /><asp:TextBox id="txtuserid" runat="server" Visible="False" /><asp:TextBox id="SurveyNameBox" runat="server" Visible="False" />
<table>
<tr><td>评教标题</td><td><asp:TextBox id="SurveyTitleBox" runat="server" /></td></tr>
<tr><td>评教种类</td><td><asp:DropDownList id="SurveyKindList" runat="server"></asp:DropDownList></td></tr>
<tr><td>次数</td><td><asp:RadioButtonList id="SurveyTypeList" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">一次</asp:ListItem><asp:ListItem Value="2">不限</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>类别</td><td><asp:DropDownList id="CategoryList" runat="server"></asp:DropDownList></td></tr>
<tr><td>开始时间</td><td><igtxt:WebDateTimeEdit id="StartTimeBox" runat="server" /></td></tr>
<tr><td>结束时间</td><td><igtxt:WebDateTimeEdit id="EndTimeBox" runat="server" /></td></tr>
<tr><td>用户范围</td><td><asp:RadioButtonList id="UserScopeList" runat="server" RepeatDirection="Horizontal" AutoPostBack="True"><asp:ListItem Value="1" Selected="True">全部用户</asp:ListItem><asp:ListItem Value="2">指定用户</asp:ListItem></asp:RadioButtonList> <asp:Button id="SelectUsersButton" runat="server" Text="选择课程" Enabled="False" CausesValidation="False" /></td></tr>
<tr><td>课程</td><td>课程编号(逗号分隔) <asp:TextBox id="txtempid1" runat="server" /> 姓名 <asp:TextBox id="txtname1" runat="server" /> <input name="txtempid1mc" type="hidden" /><asp:Button id="selemp" runat="server" Text="确定" CausesValidation="False" /><br /><asp:TextBox id="ScopeBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>建立人</td><td><asp:TextBox id="RecorderIdBox" runat="server" ReadOnly="True" /> <asp:TextBox id="RecorderNameBox" runat="server" ReadOnly="True" /><asp:TextBox id="SurveyStatusBox" runat="server" Visible="False" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="lnkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<h4>调查题目</h4>
<table>
<tr><td>题目内容</td><td><asp:TextBox id="QuestionContentBox" runat="server" /></td></tr>
<tr><td>题型</td><td><asp:RadioButtonList id="QuestionTypeList" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">单选</asp:ListItem><asp:ListItem Value="2">多选</asp:ListItem></asp:RadioButtonList> <asp:CheckBox id="CustomCheckBox" runat="server" Text="可填其他意见" /></td></tr>
<tr><td>选项数</td><td><asp:DropDownList id="OptionCountList" runat="server" AutoPostBack="True"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem Selected="True">4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></td></tr>
<tr id="OptionRow1" runat="server"><td>选项a</td><td><asp:TextBox id="OptionBox1" runat="server" /></td></tr>
<tr id="OptionRow2" runat="server"><td>选项b</td><td><asp:TextBox id="OptionBox2" runat="server" /></td></tr>
<tr id="OptionRow3" runat="server"><td>选项c</td><td><asp:TextBox id="OptionBox3" runat="server" /></td></tr>
<tr id="OptionRow4" runat="server"><td>选项d</td><td><asp:TextBox id="OptionBox4" runat="server" /></td></tr>
<tr id="OptionRow5" runat="server" visible="false"><td>选项e</td><td><asp:TextBox id="OptionBox5" runat="server" /></td></tr>
<tr id="OptionRow6" runat="server" visible="false"><td>选项f</td><td><asp:TextBox id="OptionBox6" runat="server" /></td></tr>
<tr id="OptionRow7" runat="server" visible="false"><td>选项g</td><td><asp:TextBox id="OptionBox7" runat="server" /></td></tr>
<tr id="OptionRow8" runat="server" visible="false"><td>选项h</td><td><asp:TextBox id="OptionBox8" runat="server" /></td></tr>
<tr id="OptionRow9" runat="server" visible="false"><td>选项i</td><td><asp:TextBox id="OptionBox9" runat="server" /></td></tr>
<tr id="OptionRow10" runat="server" visible="false"><td>选项j</td><td><asp:TextBox id="OptionBox10" runat="server" /></td></tr>
</table>
<asp:Button id="btnSaveTm" runat="server" Text="保存题目" /> <asp:Button id="EditQuestionButton" runat="server" Text="修改题目" Visible="False" /> <asp:Button id="btncancelmodtm" runat="server" Text="取消修改" Visible="False" CausesValidation="False" />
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
