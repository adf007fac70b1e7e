<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.sxtjedit" %>
<html><head><title>毕业生推荐表填写</title></head>
<body>
<form id="Form1" method="post" runat="server">
毕业年级:<asp:Label id="bynj" runat="server" /> 学校:<asp:Label id="xxmc" runat="server" /> 学校代码:<asp:Label id="xxdm" runat="server" /> 学号:<asp:Label id="xh" runat="server" /><br />
姓名:<asp:Label id="xm" runat="server" /> 性别:<asp:Label id="xb" runat="server" /> 学历:<asp:TextBox id="xl" runat="server" /> 专业:<asp:Label id="zy" runat="server" /><br />
培养方式:<asp:Label id="pyfs" runat="server" /> 是否师范:<asp:Label id="sfsf" runat="server" /> 政治面貌:<asp:Label id="zzmm" runat="server" /> 民族:<asp:Label id="mz" runat="server" /> 出生年月:<asp:Label id="csny" runat="server" /><br />
家庭住址:<asp:Label id="jtzz" runat="server" /> 婚否:<asp:Label id="mf" runat="server" /> 联系方式:<asp:TextBox id="lxfs" runat="server" /><br />
外语种类及水平:<asp:TextBox id="zwwyzl" runat="server" /> 熟练程度:<asp:TextBox id="slcd" runat="server" /> 计算机水平:<asp:TextBox id="jsjsp" runat="server" /> 健康状况:<asp:TextBox id="jkzk" runat="server" /><br />
入学时间:<asp:Label id="rxsj" runat="server" /> 毕业时间:<asp:TextBox id="bysj" runat="server" /> 身份证号:<asp:Label id="sfzh" runat="server" /><br />
在校担任职务:<asp:TextBox id="zxzw" runat="server" /> 特长爱好:<asp:TextBox id="tcah" runat="server" /><br />
奖惩情况:<asp:TextBox id="jcqk" runat="server" TextMode="MultiLine" /> 学习评语:<asp:TextBox id="xxpy" runat="server" TextMode="MultiLine" /> 学校推荐意见:<asp:TextBox id="xxtjyj" runat="server" TextMode="MultiLine" /><br />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="sxtjblist.aspx">返回</asp:HyperLink>
</form>
</body></html>
