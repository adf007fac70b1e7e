<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.ZdxkBasicInfoEdit" %>
<html><head><title>重点学科基本信息</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>学科名称</td><td><asp:TextBox id="txtxkmc" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtxkmc" ErrorMessage="请输入学科名称">*</asp:RequiredFieldValidator></td></tr>
<tr><td>学科代码</td><td><asp:TextBox id="txtxkdm" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtxkdm" ErrorMessage="请输入学科代码">*</asp:RequiredFieldValidator></td></tr>
<tr><td>相关一级学科</td><td><asp:TextBox id="txtxgyjxkmc" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="txtYXSH" runat="server" /></td></tr>
<tr><td>学科类别</td><td><asp:DropDownList id="drpxklb" runat="server" /></td></tr>
<tr><td>批次</td><td><asp:TextBox id="txtpc" runat="server" /></td></tr>
<tr><td>发文号</td><td><asp:TextBox id="txtfwh" runat="server" /></td></tr>
<tr><td>建设周期</td><td><asp:TextBox id="txtjszq" runat="server" /></td></tr>
<tr><td>学科负责人</td><td><asp:TextBox id="txtxkfzr" runat="server" /></td></tr>
<tr><td>研究方向</td><td><asp:TextBox id="txtyjfx" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>考核验收情况</td><td><asp:TextBox id="txtkhysqk" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>申请书</td><td><input id="file1" type="file" runat="server" /><asp:Label id="lblName1" runat="server" /><asp:TextBox id="txturl1" runat="server" ReadOnly="True" /><asp:LinkButton id="btnUp1" runat="server" Visible="False">重新上传</asp:LinkButton> <asp:LinkButton id="delfj1" runat="server" Visible="False">删除附件</asp:LinkButton></td></tr>
<tr><td>中期检查报告</td><td><input id="File2" type="file" runat="server" /><asp:Label id="lblName2" runat="server" /><asp:TextBox id="txturl2" runat="server" ReadOnly="True" /><asp:LinkButton id="btnUp2" runat="server" Visible="False">重新上传</asp:LinkButton> <asp:LinkButton id="delfj2" runat="server" Visible="False">删除附件</asp:LinkButton></td></tr>
<tr><td>期满检查报告</td><td><input id="File3" type="file" runat="server" /><asp:Label id="lblName3" runat="server" /><asp:TextBox id="txturl3" runat="server" ReadOnly="True" /><asp:LinkButton id="btnUp3" runat="server" Visible="False">重新上传</asp:LinkButton> <asp:LinkButton id="delfj3" runat="server" Visible="False">删除附件</asp:LinkButton></td></tr>
</table>
<div style="display:none">
<asp:TextBox id="txtywmc" runat="server" /><asp:TextBox id="txtxwxf" runat="server" /><asp:TextBox id="Textbox2" runat="server" /><asp:TextBox id="Textbox3" runat="server" /><asp:DropDownList id="Dropdownlist5" runat="server" />
<asp:TextBox id="Textbox5" runat="server" /><asp:TextBox id="Textbox6" runat="server" /><asp:TextBox id="Textbox7" runat="server" /><asp:TextBox id="Textbox8" runat="server" /><asp:TextBox id="Textbox9" runat="server" /><asp:TextBox id="Textbox10" runat="server" /><asp:TextBox id="Textbox11" runat="server" />
<asp:CheckBox id="CheckBox1" runat="server" /><asp:TextBox id="txtgoUrlName1" runat="server" /><asp:TextBox id="txtgoUrlName2" runat="server" /><asp:TextBox id="txtgoUrlName3" runat="server" />
</div>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" Visible="False" /> <asp:LinkButton id="linkPrv" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="zdxkjbxxSearch.aspx">返回</asp:HyperLink>
</form>
</body></html>
