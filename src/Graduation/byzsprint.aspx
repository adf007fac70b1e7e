<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.byzsprint" %>
<html><head><title>毕业证书打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="NameSearchBox" runat="server" />
毕业证号:<asp:TextBox id="CertStartBox" runat="server" />至<asp:TextBox id="CertEndBox" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /><br />
模板:<asp:DropDownList id="dromb" runat="server"><asp:ListItem Value="1">模板一</asp:ListItem><asp:ListItem Value="2">模板二</asp:ListItem></asp:DropDownList>
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="bysj" HeaderText="毕业时间" />
<asp:BoundColumn DataField="byzh" HeaderText="毕业证号" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
