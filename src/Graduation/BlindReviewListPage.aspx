<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.BlindReviewListPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>盲审学生名单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="StudentTypeRadio1" runat="server" GroupName="xsfl" Text="硕士生" Checked="True" /><asp:RadioButton id="StudentTypeRadio3" runat="server" GroupName="xsfl" Text="博士生" /><asp:RadioButton id="StudentTypeRadio2" runat="server" GroupName="xsfl" Text="专业学位" />
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="NameFilterText" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <asp:ImageButton id="btnAdd" runat="server" AlternateText="添加" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br />
<asp:Label id="StudentIdLabel" runat="server" Visible="False">学号:</asp:Label><asp:TextBox id="StudentIdText" runat="server" Visible="False" />
<asp:Label id="BlindReviewTypeLabel" runat="server" Visible="False">盲审类别:</asp:Label><asp:DropDownList id="BlindReviewTypeList" runat="server" Visible="False" />
<asp:Button id="btnSave" runat="server" Text="保存" Visible="False" /> <asp:Button id="btnClose" runat="server" Text="关闭" Visible="False" /><br />
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="mslb" HeaderText="盲审类别" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
