<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentLoan.studentInfo_zxdk" %>
<html><head><title>贷款学生信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:Label id="lblxh" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:Label id="lblxb" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:Label id="lblsfzh" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:Label id="lblmz" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:Label id="lblzzmm" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:Label id="lblyx" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:Label id="lblzy" runat="server" /></td></tr>
<tr><td>入学年份</td><td><asp:Label id="lblrxnf" runat="server" /></td></tr>
<tr><td>毕业年份</td><td><asp:Label id="lblbynf" runat="server" /></td></tr>
<tr><td>学历</td><td><asp:Label id="lblxl" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:Label id="lbldsxm" runat="server" /></td></tr>
<tr><td>导师电话</td><td><asp:Label id="lbldslxdh" runat="server" /></td></tr>
<tr><td>家庭住址</td><td><asp:Label id="lbljtzz" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:Label id="lblyzbm" runat="server" /></td></tr>
<tr><td>手机</td><td><asp:Label id="lblsjhm" runat="server" /></td></tr>
<tr><td>宿舍</td><td><asp:Label id="lblssh" runat="server" /></td></tr>
<tr><td>宿舍电话</td><td><asp:Label id="lblssdh" runat="server" /></td></tr>
<tr><td>Email</td><td><asp:Label id="lblemail" runat="server" /></td></tr>
</table>
<table id="Table6" runat="server">
<tr><td>父亲姓名</td><td><asp:TextBox id="txtfqxm" runat="server" /></td></tr>
<tr><td>父亲工作单位</td><td><asp:TextBox id="txtfqgzdw" runat="server" /></td></tr>
<tr><td>父亲电话</td><td><asp:TextBox id="txtfqlxdh" runat="server" /></td></tr>
<tr><td>母亲姓名</td><td><asp:TextBox id="txtmqxm" runat="server" /></td></tr>
<tr><td>母亲工作单位</td><td><asp:TextBox id="txtmqgzdw" runat="server" /></td></tr>
<tr><td>母亲电话</td><td><asp:TextBox id="txtmqlxdh" runat="server" /></td></tr>
<tr><td>家庭电话</td><td><asp:TextBox id="txtjtlxdh" runat="server" /></td></tr>
<tr><td>借款期限(月)</td><td><asp:TextBox id="txtqx" runat="server" /></td></tr>
<tr><td>贷款总金额</td><td><asp:TextBox id="txtzje" runat="server" /></td></tr>
<tr><td>第一年金额</td><td><asp:TextBox id="txtjey" runat="server" /></td></tr>
<tr><td>第二年金额</td><td><asp:TextBox id="txtjee" runat="server" /></td></tr>
<tr><td>第三年金额</td><td><asp:TextBox id="txtjes" runat="server" /></td></tr>
</table>
<table id="Table7" runat="server">
<tr><td>合同编号</td><td><asp:Label id="lblhtbh" runat="server" /></td></tr>
<tr><td>第一年放款</td><td><asp:Label id="lblfkjey" runat="server" /></td></tr>
<tr><td>第二年放款</td><td><asp:Label id="lblfkjee" runat="server" /></td></tr>
<tr><td>第三年放款</td><td><asp:Label id="lblfkjes" runat="server" /></td></tr>
<tr><td>还款状态</td><td><asp:Label id="lblhkzt" runat="server" /></td></tr>
<tr><td>逾期还款金额</td><td><asp:Label id="lblyqhkje" runat="server" /></td></tr>
<tr><td>最新联系方式</td><td><asp:Label id="lblnewlxfs" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:Label id="lblbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="lnkExit" runat="server">返回</asp:LinkButton>
</form>
</body></html>
