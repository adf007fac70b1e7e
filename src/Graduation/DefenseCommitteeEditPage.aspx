<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.DefenseCommitteeEditPage" %>
<html><head><title>答辩委员会成员</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:Label id="lblstatus" runat="server" ForeColor="Red" />
<table>
<tr><td>学号</td><td><asp:Label id="lblxh" runat="server" /><asp:Label id="lblid" runat="server" Visible="False" /></td><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>学生类别</td><td><asp:Label id="lblxslx" runat="server" /><asp:Label id="lblxslx1" runat="server" Visible="False" /></td><td>导师</td><td><asp:Label id="lblds" runat="server" /><asp:Label id="lblds1" runat="server" Visible="False" /></td></tr>
<tr><td>院系</td><td><asp:Label id="lblyx" runat="server" /><asp:Label id="lblyx1" runat="server" Visible="False" /></td><td>专业</td><td><asp:Label id="lblzy" runat="server" /><asp:Label id="lblzy1" runat="server" Visible="False" /></td></tr>
<tr><td>论文题目</td><td colspan="3"><asp:Label id="lbllwtm" runat="server" /><asp:Label id="lbllwid" runat="server" Visible="False" /></td></tr>
<tr><td>答辩日期</td><td><asp:TextBox id="txtdbrq" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtdbrq" ErrorMessage="请输入答辩日期" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td>答辩成绩</td><td><asp:DropDownList id="drpdbcj" runat="server"><asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>中等</asp:ListItem><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>正高人数</td><td><asp:TextBox id="txtjsrs" runat="server" /></td><td>副高人数</td><td><asp:TextBox id="txtfjsrs" runat="server" /></td></tr>
<tr><td>博导人数</td><td><asp:TextBox id="txtbdrs" runat="server" /></td><td>硕导人数</td><td><asp:TextBox id="txtqzsd" runat="server" /></td></tr>
<tr><td>其他人数</td><td><asp:TextBox id="txtqt" runat="server" /></td><td>其他人员</td><td><asp:TextBox id="txtqtrs" runat="server" /></td></tr>
<tr><td>出席人数</td><td><asp:TextBox id="txtcxrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator5" runat="server" ControlToValidate="txtcxrs" ValidationExpression="\d*" ErrorMessage="请输入数字" Display="Dynamic">*</asp:RegularExpressionValidator></td><td>参加投票人数</td><td><asp:TextBox id="txtcjtprs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator6" runat="server" ControlToValidate="txtcjtprs" ValidationExpression="\d*" ErrorMessage="请输入数字" Display="Dynamic">*</asp:RegularExpressionValidator></td></tr>
<tr><td>同意</td><td><asp:TextBox id="txttyrs" runat="server" /></td><td>不同意</td><td><asp:TextBox id="txtbtyrs" runat="server" /></td></tr>
<tr><td>弃权</td><td><asp:TextBox id="txtqqrs" runat="server" /></td><td>答辩结论</td><td><asp:RadioButtonList id="rbldbjl" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">通过</asp:ListItem><asp:ListItem Value="0">不通过</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>学位委员会</td><td><asp:DropDownList id="txtxwhdm" runat="server" /></td><td>论文答辩成绩</td><td><asp:DropDownList id="txtlwdbcj" runat="server" /></td></tr>
<tr><td>学位授予月份</td><td><asp:DropDownList id="txtxwsyyf" runat="server" /></td><td>外语统考成绩</td><td><asp:TextBox id="txtsxwyytkcj" runat="server" /></td></tr>
<tr><td>违纪处分情况</td><td><asp:TextBox id="txtwjccqk" runat="server" /></td><td>计算机等级证书</td><td><asp:TextBox id="txtwkjsjdjzs" runat="server" /></td></tr>
<tr><td>学位课学分</td><td><asp:TextBox id="txtyxxf" runat="server" /></td><td>选修课学分</td><td><asp:TextBox id="txtyxxf1" runat="server" /></td></tr>
<tr><td>最高分</td><td><asp:TextBox id="txtzgf" runat="server" /></td><td>最低分</td><td><asp:TextBox id="txtzdf" runat="server" /></td></tr>
<tr><td>平均分</td><td><asp:TextBox id="txtpjf" runat="server" /></td><td>授予年度/批次</td><td><asp:TextBox id="txtsynd" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator12" runat="server" ControlToValidate="txtsynd" ValidationExpression="\d*" ErrorMessage="请输入数字" Display="Dynamic">*</asp:RegularExpressionValidator><asp:TextBox id="txtpc" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:HyperLink id="cmdexit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<p>答辩委员会成员</p>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:BoundColumn DataField="bh" HeaderText="编号" ReadOnly="True" />
<asp:BoundColumn DataField="mc" HeaderText="学生" ReadOnly="True" />
<asp:TemplateColumn HeaderText="成员姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zcry") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zcry") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="职称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zw1") %></ItemTemplate><EditItemTemplate><asp:Label id="lblzw" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "zw") %>' /><asp:DropDownList id="drozw1" runat="server"><asp:ListItem Value="1">正高</asp:ListItem><asp:ListItem Value="2">副高</asp:ListItem><asp:ListItem Value="3">其他</asp:ListItem></asp:DropDownList></EditItemTemplate><FooterTemplate><asp:DropDownList id="drozw" runat="server"><asp:ListItem Value="1">正高</asp:ListItem><asp:ListItem Value="2">副高</asp:ListItem><asp:ListItem Value="3">其他</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="导师类别"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dslb1") %></ItemTemplate><EditItemTemplate><asp:Label id="lbldslb" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "dslb") %>' /><asp:DropDownList id="drpdslb1" runat="server"><asp:ListItem Value="1">硕导</asp:ListItem><asp:ListItem Value="2">博导</asp:ListItem><asp:ListItem Value="3">其他</asp:ListItem></asp:DropDownList></EditItemTemplate><FooterTemplate><asp:DropDownList id="drpdslb" runat="server"><asp:ListItem Value="1">硕导</asp:ListItem><asp:ListItem Value="2">博导</asp:ListItem><asp:ListItem Value="3">其他</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="联系电话"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "lxdh") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtlxdh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "lxdh") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtlxdh" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="工作单位"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gzdw") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtgzdw1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "gzdw") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtgzdw" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ssyx" HeaderText="所属院系" ReadOnly="True" />
<asp:TemplateColumn HeaderText="主席"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sfzx1") %></ItemTemplate><EditItemTemplate><asp:Label id="lblzx" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sfzx") %>' /><asp:CheckBox id="chksfzx1" runat="server" /></EditItemTemplate><FooterTemplate><asp:CheckBox id="chksfzx" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtbz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update" CausesValidation="False">添加</asp:LinkButton></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit" CausesValidation="False">编辑</asp:LinkButton></ItemTemplate><EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update" CausesValidation="False">更新</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
