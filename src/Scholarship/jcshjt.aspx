<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.jcshjt" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>基础生活津贴</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年级:<asp:DropDownList id="dronj" runat="server" /> 学生类别:<asp:DropDownList id="droxslb" runat="server" /> 学号:<asp:TextBox id="txtxh" runat="server" />
异动信息:<asp:DropDownList id="drpydxx" runat="server"><asp:ListItem Value="">--全部--</asp:ListItem><asp:ListItem Value="1">有</asp:ListItem><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList>
<input id="cmdQuery" type="image" alt="查询" runat="server" /><br />
起发时间:<asp:TextBox id="txtqfsj1" runat="server" /><asp:Button id="btnplqfsj" runat="server" Text="批量设起发时间" />
结束时间:<asp:TextBox id="txtjssj1" runat="server" /><asp:Button id="btnpljssj" runat="server" Text="批量设结束时间" />
金额标准:<asp:TextBox id="txtjebz1" runat="server" /><asp:Button id="btnplbz" runat="server" Text="批量设金额标准" /><br />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="金额标准"><ItemTemplate><asp:TextBox id="txtjebz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jebz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="起发时间"><ItemTemplate><asp:TextBox id="txtqfsj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "qfsj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="结束时间"><ItemTemplate><asp:TextBox id="txtjssj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jssj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ydxx" HeaderText="异动信息" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkydxx" runat="server" CommandName="Update">异动</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
