<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.xlsdbsh_fwhedit" %>
<html><head><title>博士生答辩论文信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">博士生答辩论文信息</asp:Label><br />
<asp:TextBox id="txtxh" runat="server" style="display:none" /><asp:TextBox id="txtid" runat="server" style="display:none" />
<asp:TextBox id="txtstatus" runat="server" style="display:none" /><asp:TextBox id="txtbydbtg" runat="server" style="display:none" /><asp:TextBox id="txtxwtltg" runat="server" style="display:none" />
论文题目:<asp:TextBox id="txttm" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txttm" ErrorMessage="请输入论文题目" Display="None" /><br />
论文类型:<asp:DropDownList id="drplx" runat="server" /><br />
主题词:<asp:TextBox id="txtztc" runat="server" /><br />
摘要:<asp:TextBox id="txtzy" runat="server" TextMode="MultiLine" /><br />
开始日期:<asp:TextBox id="ksrq" runat="server" /> 结束日期:<asp:TextBox id="jsrq" runat="server" /><br />
答辩日期:<asp:TextBox id="dbrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="dbrq" ErrorMessage="请输入答辩日期" Display="None" /><br />
英文题目:<asp:TextBox id="txtywtm" runat="server" /><br />
英文主题词:<asp:TextBox id="txtywztc" runat="server" /><br />
英文摘要:<asp:TextBox id="txtywzy" runat="server" TextMode="MultiLine" /><br />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server" CausesValidation="False">打印答辩申请表</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="ThesisAchievementPage.aspx">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xm" HeaderText="项目" />
<asp:BoundColumn DataField="yq" HeaderText="要求" />
<asp:BoundColumn DataField="wc" HeaderText="完成情况" />
<asp:TemplateColumn HeaderText="是否满足"><ItemTemplate><asp:Label id="lblsftg" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sftg") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p>代表作品(3-5篇)</p>
发表论文:<asp:ListBox id="listLw" runat="server" Rows="5" />
<asp:Button id="btnAdd" runat="server" Text="选入&gt;&gt;" CausesValidation="False" /> <asp:Button id="btnDel" runat="server" Text="&lt;&lt;移出" CausesValidation="False" />
<asp:ListBox id="ListLw1" runat="server" Rows="5" />
<p>学术报告</p>
<asp:DataGrid id="dgDataXstl" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="主办单位"><ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "zbdw") %></ItemTemplate><EditItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:TextBox id="txtzbdw1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zbdw") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtzbdw" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="时间"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtxsltsj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtxsltsj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地点"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dd") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtdd1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dd") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtdd" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="报告人"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bgr") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbgr1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bgr") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtbgr" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="报告主题"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bgzt") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbgzt1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bgzt") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtbgzt" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkXstlEdit" runat="server" CommandName="Edit" CausesValidation="False">编辑</asp:LinkButton> <asp:LinkButton id="LinkDel" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate><EditItemTemplate><asp:LinkButton id="lnkXstlUpdate" runat="server" CommandName="Update" CausesValidation="False">更新</asp:LinkButton> <asp:LinkButton id="lnkXstlCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate><FooterTemplate><asp:LinkButton id="lnkXstlAdd" runat="server" CommandName="Update" CausesValidation="False">添加</asp:LinkButton></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p>学术会议</p>
<asp:DataGrid id="dgDataXshy" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="会议名称"><ItemTemplate><asp:Label id="lblxshyid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "hymc") %></ItemTemplate><EditItemTemplate><asp:Label id="lblxshyid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:TextBox id="txthymc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "hymc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txthymc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="时间"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtxshysj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtxshysj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地点"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dd") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtxshydd1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dd") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtxshydd" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="本人报告"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sfbrbg") %></ItemTemplate><EditItemTemplate><asp:Label id="lblsfbrbg1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sfbrbg") %>' /><asp:DropDownList id="drpsfbrbg1" runat="server"><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></EditItemTemplate><FooterTemplate><asp:DropDownList id="drpsfbrbg" runat="server"><asp:ListItem>是</asp:ListItem><asp:ListItem>否</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="本人报告题目"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "brbgtm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbrbgtm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "brbgtm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtbrbgtm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkXshyEdit" runat="server" CommandName="Edit" CausesValidation="False">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate><EditItemTemplate><asp:LinkButton id="lnkXshyUpdate" runat="server" CommandName="Update" CausesValidation="False">更新</asp:LinkButton> <asp:LinkButton id="lnkXshyCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate><FooterTemplate><asp:LinkButton id="lnkXshyAdd" runat="server" CommandName="Update" CausesValidation="False">添加</asp:LinkButton></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton id="LinkDel" runat="server" Visible="False" />
</form>
</body></html>
