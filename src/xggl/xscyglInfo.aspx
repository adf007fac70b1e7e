<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xggl.xscyglInfo" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生创业团队(公司)</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>团队(公司)名称</td><td><asp:TextBox id="TeamNameBox" runat="server" /></td><td>类型</td><td><asp:TextBox id="TypeBox" runat="server" /></td></tr>
<tr><td>负责人姓名</td><td><asp:TextBox id="LeaderNameBox" runat="server" /></td><td>联系方式</td><td><asp:TextBox id="ContactMethodBox" runat="server" /></td></tr>
<tr><td>挂靠院系部门</td><td><asp:TextBox id="SupervisorDeptBox" runat="server" /></td><td>联系人姓名</td><td><asp:TextBox id="ContactNameBox" runat="server" /></td></tr>
<tr><td>联系电话</td><td><asp:TextBox id="ContactPhoneBox" runat="server" /></td><td>创建时间</td><td><igtxt:WebDateTimeEdit id="FoundedDateBox" runat="server" /></td></tr>
<tr><td>指导教师</td><td><asp:TextBox id="AdvisorBox" runat="server" /></td><td>人数</td><td><asp:TextBox id="MemberCountBox" runat="server" /></td></tr>
<tr><td>注册资金</td><td><asp:TextBox id="RegisterFundBox" runat="server" /></td><td>注册地</td><td><asp:TextBox id="RegisterPlaceBox" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="RemarkBox" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="xscygl.aspx">返回</asp:HyperLink>
</form>
</body></html>
