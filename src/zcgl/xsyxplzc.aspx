<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.zcgl.xsyxplzc" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>院系批量注册</title></head>
<body>
<form id="Form1" method="post" runat="server">
当前学期 <asp:Label id="lblterm" runat="server" /><br>
学生类别 <asp:DropDownList id="drpxslb" runat="server" AutoPostBack="True"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="10">学历研究生</asp:ListItem><asp:ListItem Value="20">专业学位研究生</asp:ListItem><asp:ListItem Value="30">同等学力</asp:ListItem></asp:DropDownList>
院系 <asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 专业 <asp:DropDownList id="drpzy" runat="server" />
年级 <asp:DropDownList id="drpnj" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList> <asp:TextBox id="txtnj" runat="server" Visible="False" />
学号 <asp:TextBox id="txtksxh" runat="server" /> 至 <asp:TextBox id="txtjsxh" runat="server" /><br>
<asp:RadioButton id="rdosh2" runat="server" GroupName="zc" AutoPostBack="True" Checked="True" Text="未注册" /> <asp:RadioButton id="rdosh3" runat="server" GroupName="zc" AutoPostBack="True" Text="已注册" />
<asp:RadioButton id="rdosh" runat="server" GroupName="zc" Visible="False" /><asp:RadioButton id="rdosh1" runat="server" GroupName="zc" Visible="False" />
<uc1:SearchYx id="SearchYx1" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <input id="btntjzc" type="image" alt="注册" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="mc" HeaderText="专业" />
<asp:BoundColumn DataField="zcxq" HeaderText="注册学期" />
<asp:BoundColumn DataField="zclx" HeaderText="注册类型" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
