<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwsb_xlssView" %>
<html><head><title>学历硕士学位上报信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<h3><asp:Label id="lbltitle" runat="server">学历硕士学位上报信息</asp:Label></h3>
<table>
<tr><td>学号</td><td><asp:Label id="lblxh" runat="server" /></td><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:Label id="lblxb" runat="server" /></td><td>身份证号</td><td><asp:Label id="lblsfzhm" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="drpmzm" runat="server"></asp:DropDownList></td><td>国别</td><td><asp:DropDownList id="drpgb" runat="server"></asp:DropDownList></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="drpzzmm" runat="server"></asp:DropDownList></td><td>出生日期</td><td><asp:Label id="lblcsnyr" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:Label id="lbljg" runat="server" /></td><td>录取类别</td><td><asp:DropDownList id="drplqlb" runat="server"></asp:DropDownList></td></tr>
<tr><td>学习方式</td><td><asp:DropDownList id="drpxxfs" runat="server"></asp:DropDownList></td><td>入学年月</td><td><asp:Label id="lblrxny" runat="server" /></td></tr>
<tr><td>最后学历</td><td><asp:DropDownList id="drpwhcd" runat="server"></asp:DropDownList></td><td>本科毕业年月</td><td><asp:Label id="lblbyny" runat="server" /></td></tr>
<tr><td>大学毕业专业</td><td><asp:TextBox id="txtdxbyzy" runat="server" /></td><td>获学士学位学科门类</td><td><asp:DropDownList id="drphxsxwxkml" runat="server"></asp:DropDownList></td></tr>
<tr><td>授学士学位单位</td><td><asp:DropDownList id="drpsxsxwdw" runat="server"></asp:DropDownList></td><td>获硕士专业</td><td><asp:DropDownList id="drphszymc" runat="server"></asp:DropDownList></td></tr>
<tr><td>硕士培养单位代码</td><td><asp:Label id="lblsspydwdm" runat="server" /></td><td>硕士培养单位名称</td><td><asp:Label id="lblsspydwmc" runat="server" /></td></tr>
<tr><td>硕士学位证书编号</td><td><asp:Label id="lblssxwzsbh" runat="server" /></td><td>获硕士学位日期</td><td><asp:Label id="lblhsrq" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:Label id="lbldsxm" runat="server" /></td><td>导师职称</td><td><asp:Label id="lbldszc" runat="server" /></td></tr>
<tr><td>导师性别</td><td><asp:Label id="lbldsxb" runat="server" /></td><td>导师年龄</td><td><asp:Label id="lbldsnl" runat="server" /></td></tr>
<tr><td>获得总学分</td><td><asp:Label id="lblhdzxf" runat="server" /></td><td>学位课学分</td><td><asp:Label id="lblxwkxf" runat="server" /></td></tr>
<tr><td>答辩日期</td><td><asp:Label id="lbldbrq" runat="server" /></td><td>论文类型</td><td><asp:DropDownList id="drplwlx" runat="server"></asp:DropDownList></td></tr>
<tr><td>选题来源</td><td><asp:DropDownList id="drpxtly" runat="server"></asp:DropDownList></td><td>论文主题词</td><td><asp:Label id="lbllwztc" runat="server" /></td></tr>
<tr><td>论文题目</td><td><asp:Label id="lbllwtm" runat="server" /></td><td>国内刊物</td><td><asp:Label id="lblgnkw" runat="server" /></td></tr>
<tr><td>国外刊物</td><td><asp:Label id="lblgwkw" runat="server" /></td><td>国内会议</td><td><asp:Label id="lblgnhy" runat="server" /></td></tr>
<tr><td>国际会议</td><td><asp:Label id="lblgjhy" runat="server" /></td><td>SCI</td><td><asp:Label id="lblsci" runat="server" /></td></tr>
<tr><td>EI</td><td><asp:Label id="lblei" runat="server" /></td><td>ISTP</td><td><asp:Label id="lblistp" runat="server" /></td></tr>
<tr><td>国家一等奖</td><td><asp:Label id="lblgjydj" runat="server" /></td><td>国家二等奖</td><td><asp:Label id="lblgjedj" runat="server" /></td></tr>
<tr><td>国家三等奖</td><td><asp:Label id="lblgjsdj" runat="server" /></td><td>国家四等奖</td><td><asp:Label id="lblgj4" runat="server" /></td></tr>
<tr><td>省部一等奖</td><td><asp:Label id="lblsb1" runat="server" /></td><td>省部二等奖</td><td><asp:Label id="lblsb2" runat="server" /></td></tr>
<tr><td>省部三等奖</td><td><asp:Label id="lblsb3" runat="server" /></td><td>单位类别</td><td><asp:DropDownList id="drpdwlb" runat="server"></asp:DropDownList></td></tr>
<tr><td>分配单位</td><td><asp:TextBox id="txtfpdwmc" runat="server" /></td><td>备注</td><td><asp:Label id="lblbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="linkExit" runat="server" CausesValidation="False">返回</asp:LinkButton> <!-- lbltitle -->
</form>
</body></html>
