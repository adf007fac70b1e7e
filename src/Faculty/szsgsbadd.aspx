<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.szsgsbadd" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>岗位申报</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>岗位类型</td><td><asp:DropDownList id="drpgwlx" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>学期</td><td><asp:DropDownList id="drpxq" runat="server" /></td></tr>
<tr><td>申报院系</td><td><asp:DropDownList id="drpyx" runat="server" /></td></tr>
<tr><td>平均工作量(小时/周)</td><td><asp:TextBox id="txtpjgzl" runat="server" /></td></tr>
<tr><td>工作标准</td><td><asp:TextBox id="txtgzbz" runat="server" /></td></tr>
<tr><td>日工作标准</td><td><asp:TextBox id="txtrgzbz" runat="server" /></td></tr>
<tr><td>月工作标准</td><td><asp:TextBox id="txtygzbz" runat="server" /></td></tr>
<tr><td>学期工作标准</td><td><asp:TextBox id="txtxqgzbz" runat="server" /></td></tr>
<tr><td>聘用开始日期</td><td><igtxt:WebDateTimeEdit id="txtgwpyksrq" runat="server" /></td></tr>
<tr><td>聘用截止日期</td><td><igtxt:WebDateTimeEdit id="txtgwpyjzrq" runat="server" /></td></tr>
<tr><td>岗位需求人数</td><td><asp:TextBox id="txtgwxqrs" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtgwxqrs" ErrorMessage="岗位需求人数不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>岗位信息</td><td><asp:TextBox id="txtgwxx" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtgwxx" ErrorMessage="岗位信息不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>岗位职责</td><td><asp:TextBox id="txtgwzz" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>岗位人员基本要求</td><td><asp:TextBox id="txtgwryjbyq" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>申请岗位理由</td><td><asp:TextBox id="txtsqgwly" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>联系人</td><td><asp:TextBox id="txtlxr" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator6" runat="server" ControlToValidate="txtlxr" ErrorMessage="联系人不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>联系电话</td><td><asp:TextBox id="txtlxdh" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtbz" runat="server" TextMode="MultiLine" /></td></tr>
<tr id="trHtml" runat="server" visible="false"><td>助教课程</td><td>课程名称<asp:TextBox id="txtkcmc" runat="server" /> 主讲教师<asp:TextBox id="txtzjjs" runat="server" /> 教师职称<asp:TextBox id="txtjszc" runat="server" /> 开课学年及学期<asp:TextBox id="txtkknjxq" runat="server" /> 开课院系<asp:TextBox id="txtkkyx" runat="server" /> 课程类型<asp:TextBox id="txtkclx" runat="server" /> 周学时<asp:TextBox id="txtzxs" runat="server" /> 总学时<asp:TextBox id="txtxs" runat="server" /> 学分<asp:TextBox id="txtxf" runat="server" /> 选课人数<asp:TextBox id="txtxkrs" runat="server" /> 备注<asp:TextBox id="txtbz1" runat="server" /></td></tr>
<tr id="tr1Html" runat="server" visible="false"><td>设岗导师</td><td>姓名<asp:TextBox id="txtsgdsxm" runat="server" /> 职称<asp:TextBox id="txtsgdszc" runat="server" /></td></tr>
<tr id="tr2Html" runat="server" visible="false"><td>承担课题情况</td><td><asp:TextBox id="txtcdkcqk" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="szsgsb.aspx">返回</asp:HyperLink>
</form>
</body></html>
