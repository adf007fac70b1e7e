<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation2.jyxxdjEdit" %>
<html><head><title>就业信息登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>准考证号</td><td><asp:TextBox id="txtzkzh" runat="server" ReadOnly="True" /></td><td>学号</td><td><asp:TextBox id="txtxh" runat="server" ReadOnly="True" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>性别</td><td><asp:TextBox id="txtxb" runat="server" ReadOnly="True" /></td><td>民族</td><td><asp:TextBox id="txtmz" runat="server" ReadOnly="True" /></td><td>政治面貌</td><td><asp:TextBox id="txtzzmm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>学历</td><td><asp:TextBox id="txtxl" runat="server" ReadOnly="True" /></td><td>专业</td><td><asp:TextBox id="txtzy" runat="server" ReadOnly="True" /></td><td>学制</td><td><asp:TextBox id="txtxz" runat="server" ReadOnly="True" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox id="txtsfzh" runat="server" ReadOnly="True" /></td><td>出生日期</td><td><asp:TextBox id="txtcsrq" runat="server" ReadOnly="True" /></td><td>毕业证号</td><td><asp:TextBox id="txtbyzh" runat="server" ReadOnly="True" /></td></tr>
<tr><td>培养方式</td><td><asp:DropDownList id="drppyfs" runat="server" /></td><td>生源所在地</td><td><asp:DropDownList id="drpsyszd" runat="server" /></td><td>毕业去向</td><td><asp:DropDownList id="drpbyqx" runat="server" /></td></tr>
<tr><td>入学年份</td><td><asp:TextBox id="txtrxnf" runat="server" /></td><td>毕业时间</td><td><asp:TextBox id="txtbysj" runat="server" /></td><td>外语语种</td><td><asp:DropDownList id="drpwyyz" runat="server" /></td></tr>
<tr><td>委培定向单位</td><td><asp:TextBox id="txtwpdxdw" runat="server" /></td><td>委培单位所在地</td><td><asp:DropDownList id="drpwpdxdwszd" runat="server" /></td><td>委培定向改派</td><td><asp:CheckBox id="chksfdxgp" runat="server" /></td></tr>
<tr><td>接收单位</td><td><asp:TextBox id="txtjsdw" runat="server" /></td><td>隶属部门</td><td><asp:DropDownList id="drpjsbmlsbm" runat="server" /></td><td>接收单位所在地</td><td><asp:DropDownList id="drpjsdwszd" runat="server" /></td></tr>
<tr><td>接收单位性质</td><td><asp:DropDownList id="drpjsdwxz" runat="server" /></td><td>工作单位地址</td><td><asp:DropDownList id="drpgzdwdz" runat="server" /></td><td>单位社保卡号</td><td><asp:TextBox id="txtdwsbjzh" runat="server" /></td></tr>
<tr><td>协议书号</td><td><asp:TextBox id="txtxyzsh" runat="server" /></td><td>档案机要号</td><td><asp:TextBox id="txtdajyh" runat="server" /></td><td>档案服务单位</td><td><asp:TextBox id="txtdnfwdw" runat="server" /></td></tr>
<tr><td>送达单位邮编</td><td><asp:TextBox id="txtdadwyb" runat="server" /></td><td>送达单位地址</td><td><asp:TextBox id="txtsddwdz" runat="server" /></td><td>档案是否封存</td><td><asp:CheckBox id="chkdasffc" runat="server" /></td></tr>
<tr><td>一次就业</td><td><asp:CheckBox id="chksfycjy" runat="server" /></td><td>初始就业</td><td><asp:CheckBox id="chksfcsjy" runat="server" /></td><td>师范类</td><td><asp:CheckBox id="chksfsflchyjy" runat="server" /></td></tr>
<tr><td>继续深造类别</td><td><asp:TextBox id="txtjxszlbdm" runat="server" /></td><td>录取单位名称</td><td><asp:TextBox id="txtlqdwmc" runat="server" /></td><td>自主创业单位</td><td><asp:TextBox id="txtzzcydwmc" runat="server" /></td></tr>
<tr><td>工商登记证号</td><td><asp:TextBox id="txtgsdjzbh" runat="server" /></td><td>单位联系电话</td><td><asp:TextBox id="txtdwlxdh" runat="server" /></td><td>毕业生联系电话</td><td><asp:TextBox id="txtbyslxdh" runat="server" /></td></tr>
<tr><td>留学或工作所在国</td><td><asp:TextBox id="txtlxhgzszgj" runat="server" /></td><td>新增就业单位</td><td><asp:TextBox id="txtxzjydwmc" runat="server" /></td><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server">返回</asp:HyperLink>
</form>
</body></html>
