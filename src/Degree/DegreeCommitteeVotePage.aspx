<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DegreeCommitteeVotePage" %>
<html><head><title>校学位委员会表决</title>
<script type="text/javascript">function ItemNumKeyPress() { if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false; }</script></head>
<body>
<form id="Form1" method="post" runat="server">
学位委员会:<asp:DropDownList id="DegreeCommitteeDrop" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="DegreeTypeDrop" runat="server" AutoPostBack="True" />
年度:<asp:DropDownList id="YearDrop" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="BatchDrop" runat="server" AutoPostBack="True" />
<asp:RadioButton id="rdotg" runat="server" GroupName="bjjg" Text="通过" AutoPostBack="True" />
<asp:RadioButton id="NotPassedRadio" runat="server" GroupName="bjjg" Text="未通过" AutoPostBack="True" Checked="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<br />应到人数:<asp:Label id="lblydrs" runat="server" /> 总人数:<asp:TextBox id="CommitteeSizeBox" runat="server" />
同意:<asp:TextBox id="txttyrs" runat="server" /> 不同意:<asp:TextBox id="DisagreeCountBox" runat="server" /> 弃权:<asp:TextBox id="AbsentCountBox" runat="server" />
<asp:Button id="plsave" runat="server" Text="批量填入" />
<asp:LinkButton id="cmdRefresh" runat="server">保存</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xh">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="ndpc" HeaderText="年度批次" />
<asp:TemplateColumn HeaderText="出席"><ItemTemplate><asp:TextBox id="TextBox4" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="同意"><ItemTemplate><asp:TextBox id="TextBox1" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="不同意"><ItemTemplate><asp:TextBox id="TextBox2" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="弃权"><ItemTemplate><asp:TextBox id="TextBox3" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="表决结果"><ItemTemplate><asp:Label id="lblxwhbjjg" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xwhbjjg") %>' /><asp:DropDownList id="drpbjjg" runat="server"><asp:ListItem>通过</asp:ListItem><asp:ListItem>不通过</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">打回</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
