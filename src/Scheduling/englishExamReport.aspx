<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.englishExamReport" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>省学位英语统考报名</title></head>
<body>
<form id="Form1" method="post" runat="server">
考期:<asp:DropDownList id="dlistxq" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" /> 学号:<asp:TextBox id="txtstudentCode" runat="server" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">报名</asp:LinkButton> <asp:LinkButton id="Linkbutton3" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<table id="tbedit" runat="server" visible="false">
<tr><td>学号:</td><td><asp:TextBox id="txtxh" runat="server" AutoPostBack="True" /> <asp:Label id="bmResult" runat="server" /></td><td>姓名:</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>身份证号:</td><td><asp:TextBox id="txtsfzh" runat="server" /></td><td>专业:</td><td><asp:TextBox id="txtzy" runat="server" /></td></tr>
<tr><td>招生科类:</td><td><asp:DropDownList id="dlistrxfs" runat="server" /></td><td>入学考类:</td><td><asp:DropDownList id="dlistrxkl" runat="server" /></td></tr>
<tr><td>考试次数:</td><td><asp:DropDownList id="dlistcs" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem></asp:DropDownList></td><td>备注:</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
<tr><td colspan="4"><asp:ImageButton id="BtnSave2" runat="server" AlternateText="保存" /> <asp:ImageButton id="Imagebutton1" runat="server" AlternateText="关闭" /></td></tr>
</table>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kqbh" HeaderText="考期" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="cs" HeaderText="考试次数" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn><ItemTemplate>
<asp:Label id="lblxh" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"xh") %>' />
<asp:Label id="lblsfzh" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"sfzh") %>' />
<asp:Label id="lblcs" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"cs") %>' />
<asp:Label id="lblbz" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"bz") %>' />
<asp:LinkButton id="lnkEdit" runat="server" CommandName="Update">修改</asp:LinkButton>
<asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
