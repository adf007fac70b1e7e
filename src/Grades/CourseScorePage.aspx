<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseScorePage" %>
<html><head><title>按培养计划录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblkcmc" runat="server">课程</asp:Label> <asp:DropDownList id="drpkc" runat="server" /> 年级 <asp:DropDownList id="drpnj" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:RadioButton id="rdo1" runat="server" GroupName="xq" Text="第一学期" AutoPostBack="True" /> <asp:RadioButton id="rdo2" runat="server" GroupName="xq" Text="第二学期" AutoPostBack="True" /> <asp:RadioButton id="rdo3" runat="server" GroupName="xq" Text="第三学期" AutoPostBack="True" />
<asp:LinkButton id="Linkbutton3" runat="server" Visible="False" /> <asp:LinkButton id="cmdAdd" runat="server" Visible="False" /> <asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:LinkButton id="Linkbutton6" runat="server">提交</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblkcm" runat="server" /> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:TemplateColumn HeaderText="学位课"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xwk") %><asp:Label id="lblxwk" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xklx") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学期"><ItemTemplate><asp:DropDownList id="drpxq" runat="server" /><asp:Label id="lblxq" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "termcode") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:DropDownList id="drpCJ" runat="server" /><asp:Label id="lbltjbj" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "tjbj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
