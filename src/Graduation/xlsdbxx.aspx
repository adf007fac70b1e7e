<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ThesisDefenseInfoPage" %>
<html><head><title>学生答辩申请信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox id="txtid" runat="server" style="display:none" /><asp:TextBox id="txtstatus" runat="server" style="display:none" />
<asp:TextBox id="GraduationDefensePassBox" runat="server" style="display:none" /><asp:TextBox id="DegreeCommitteePassBox" runat="server" style="display:none" />
学号:<asp:TextBox id="StudentNoBox" runat="server" ReadOnly="True" /><br />
论文题目:<asp:TextBox id="ThesisTitleBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="ThesisTitleBox" ErrorMessage="请输入论文题目" Display="None" /><br />
论文类型:<asp:DropDownList id="ThesisTypeList" runat="server" /> 选题来源:<asp:DropDownList id="ThesisSourceList" runat="server" /><br />
主题词:<asp:TextBox id="ThesisSupervisorBox" runat="server" /><br />
摘要:<asp:TextBox id="ThesisMajorBox" runat="server" TextMode="MultiLine" /><br />
开始日期:<asp:TextBox id="StartDateBox" runat="server" /> 结束日期:<asp:TextBox id="EndDateBox" runat="server" /><br />
答辩日期:<asp:TextBox id="DefenseDateBox" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="DefenseDateBox" ErrorMessage="请输入答辩日期" Display="None" />
答辩地点:<asp:TextBox id="DefenseVenueBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="DefenseVenueBox" ErrorMessage="请输入答辩地点" Display="None" /><br />
英文题目:<asp:TextBox id="EnglishThesisTitleBox" runat="server" /><br />
英文主题词:<asp:TextBox id="EnglishSupervisorBox" runat="server" /><br />
英文摘要:<asp:TextBox id="EnglishMajorBox" runat="server" TextMode="MultiLine" /><br />
<p>答辩申请条件</p>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xm" HeaderText="项目" />
<asp:BoundColumn DataField="yq" HeaderText="要求" />
<asp:BoundColumn DataField="wc" HeaderText="完成情况" />
<asp:TemplateColumn HeaderText="是否满足"><ItemTemplate><asp:Label id="lblsftg" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sftg") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p>发表论文 <asp:Label id="lblNum" runat="server" /></p>
<asp:DataGrid id="Datagrid1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="lwmc" HeaderText="论文名称" />
<asp:BoundColumn DataField="kwm" HeaderText="刊物名" />
<asp:BoundColumn DataField="kwjh" HeaderText="卷号" />
<asp:BoundColumn DataField="fbnh" HeaderText="年号" />
<asp:BoundColumn DataField="fbqh" HeaderText="期号" />
<asp:BoundColumn DataField="zzpm" HeaderText="作者排名" />
<asp:BoundColumn DataField="ksys" HeaderText="起页" />
<asp:BoundColumn DataField="jsys" HeaderText="止页" />
<asp:BoundColumn DataField="fblb" HeaderText="发表类别" />
<asp:BoundColumn DataField="slqk" HeaderText="收录情况" />
<asp:BoundColumn DataField="fbqk" HeaderText="发表情况" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:BoundColumn DataField="zt" HeaderText="审核状态" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="fbnb" HeaderText="发表类别码" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
