<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_kcedit1" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>课程逐条修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CausesValidation="False">返回</asp:LinkButton>
<asp:TextBox id="txtJSBH" runat="server" Visible="False" />
<asp:DataList id="dgData" runat="server">
<ItemTemplate><table>
<tr><td>课程编号</td><td><asp:TextBox id="txtKCBH" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /></td><td>课程名称</td><td><asp:TextBox id="txtKCMC" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcmc") %>' /></td></tr>
<tr><td>英文名称</td><td><asp:TextBox id="txtKCYWMC" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcywmc") %>' /></td><td>开课院系</td><td><asp:Label id="lblyxsh" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "yxsh") %>' /><asp:DropDownList id="txtYXSH" runat="server" /></td></tr>
<tr><td>课程级别</td><td><asp:Label id="lblkcjbm" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "kcjbm") %>' /><asp:DropDownList id="txtKCJBM" runat="server" /></td><td>课程类别</td><td><asp:Label id="lblkclbm" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "kclbm") %>' /><asp:DropDownList id="txtKCLBM" runat="server" /></td></tr>
<tr><td>学分</td><td><asp:TextBox id="txtKCXF" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcxf") %>' /></td><td>总学时</td><td><asp:TextBox id="txtKCZXS" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kczxs") %>' /></td></tr>
<tr><td>实验学时</td><td><asp:TextBox id="txtjs" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "syzxs") %>' /></td><td>授课语言</td><td><asp:TextBox id="txtskyy" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "skyy") %>' /></td></tr>
<tr><td>任课教师</td><td><asp:TextBox id="txtJSBH" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jsbh") %>' /><asp:TextBox id="txtJSXM" runat="server" ReadOnly="True" /></td><td>考核方式</td><td><asp:Label id="lblkkfs" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "kkfs") %>' /><asp:DropDownList id="txtKKFS" runat="server" /></td></tr>
<tr><td>开课季节</td><td><asp:Label id="lblkkjj" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "kkjj") %>' /><asp:DropDownList id="txtKKJJ" runat="server"><asp:ListItem Value="0">春季</asp:ListItem><asp:ListItem Value="1">秋季</asp:ListItem><asp:ListItem Value="2">春秋季</asp:ListItem></asp:DropDownList></td><td>是否开课</td><td><asp:Label id="lblSFKK" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "pybj") %>' /><asp:DropDownList id="txtSFKK" runat="server"><asp:ListItem Value="1">开课</asp:ListItem><asp:ListItem Value="0">不开课</asp:ListItem><asp:ListItem Value="2">永不开课</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>教学次数</td><td><asp:Label id="lbljlcs" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "jlcs") %>' /><asp:DropDownList id="txtJLCS" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></td><td>教室类型</td><td><asp:Label id="lbljslxbm" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "jslxbm") %>' /><asp:DropDownList id="txtJSLXBM" runat="server" /></td></tr>
<tr><td>学位课及格成绩</td><td><asp:TextBox id="txtxwkcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xwkjgcj") %>' /></td><td>非学位课及格成绩</td><td><asp:TextBox id="txtfxwkcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fxwkjgcj") %>' /></td></tr>
<tr><td>成绩按等级</td><td><asp:Label id="lblsj" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "sj") %>' /><asp:CheckBox id="txtsj" runat="server" /></td><td>课件地址</td><td><asp:TextBox id="txtkjdz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kjdz") %>' /></td></tr>
<tr><td>专业</td><td><asp:TextBox id="txtzy" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zy") %>' /></td><td>所属一级学科</td><td><asp:Label id="lblpyjxk" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "ssyjxk") %>' /><asp:DropDownList id="drpyjxk" runat="server" /></td></tr>
<tr><td>学生类别</td><td colspan="3"><asp:CheckBoxList id="chkxslb" runat="server" RepeatDirection="Horizontal" RepeatColumns="6" /></td></tr>
<tr><td>先修课程</td><td colspan="3"><asp:TextBox id="txtQXKC" runat="server" Width="500" Text='<%# DataBinder.Eval(Container.DataItem, "qxkc") %>' /></td></tr>
<tr><td>课程简介</td><td colspan="3"><asp:TextBox id="txtKCJJ" runat="server" TextMode="MultiLine" Rows="3" Width="500" Text='<%# DataBinder.Eval(Container.DataItem, "kcjj") %>' /></td></tr>
<tr><td>课程要求</td><td colspan="3"><asp:TextBox id="txtKCYQ" runat="server" TextMode="MultiLine" Rows="3" Width="500" Text='<%# DataBinder.Eval(Container.DataItem, "kcyq") %>' /></td></tr>
<tr><td>教学目录</td><td colspan="3"><asp:TextBox id="txtJSML" runat="server" TextMode="MultiLine" Rows="3" Width="500" Text='<%# DataBinder.Eval(Container.DataItem, "jsml") %>' /></td></tr>
<tr><td>参考文献</td><td colspan="3"><asp:TextBox id="txtckwx" runat="server" TextMode="MultiLine" Rows="3" Width="500" Text='<%# DataBinder.Eval(Container.DataItem, "ckwx") %>' /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtBZ" runat="server" Width="500" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></td></tr>
</table></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
