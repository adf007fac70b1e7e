<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_xjydpl" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学籍批量异动</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br>
<uc1:SeachSel id="SeachSel1" runat="server" /><br>
<uc1:SeachSel id="SeachSel2" runat="server" /><br>
<uc1:SeachSel id="SeachSel3" runat="server" /><br>
<uc1:SeachSel id="SeachSel4" runat="server" /><br>
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<table>
<tr><td>异动类别</td><td><asp:DropDownList id="dlistyd" runat="server" AutoPostBack="True" />
<asp:Label id="EnrollYearLabel" runat="server" Visible="False">入学年级</asp:Label><asp:DropDownList id="EnrollYearDropDown" runat="server" Visible="False" /></td>
<td>异动日期</td><td><igtxt:WebDateTimeEdit id="TransferDateEdit" runat="server" /></td></tr>
<tr id="TransferRow" runat="server"><td><asp:Label id="TransferTargetLabel" runat="server" /></td>
<td colspan="3"><asp:DropDownList id="DeptDropDown" runat="server" /><asp:DropDownList id="MajorDropDown" runat="server" /><asp:DropDownList id="GradeDropDown" runat="server" /><igtxt:WebDateTimeEdit id="ReEnrollDateEdit" runat="server" /></td></tr>
<tr><td>异动文号</td><td><asp:TextBox id="TransferDocNoBox" runat="server" /></td>
<td>通知日期</td><td><asp:TextBox id="TransferNoticeDateBox" runat="server" /></td></tr>
<tr><td>异动原因</td><td colspan="3"><asp:TextBox id="TransferReasonBox" runat="server" Width="400" /></td></tr>
<tr><td colspan="4"><asp:RadioButton id="rdtocd" runat="server" GroupName="zt" Text="转为出档" Checked="True" /><asp:RadioButton id="ToEnrolledRadio" runat="server" GroupName="zt" Text="仍为在籍" />
<asp:CheckBox id="MarkSchoolCheck" runat="server" Text="标记为转校" />
<asp:LinkButton id="cmdAdd" runat="server">批量异动</asp:LinkButton></td></tr>
</table>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" SortExpression="xb" />
<asp:BoundColumn DataField="pylb" HeaderText="培养类别" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" SortExpression="csrq" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
