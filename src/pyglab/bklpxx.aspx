<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.pyglab.bklpxx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>本科教务编码对照</title></head>
<body>
<form id="Form1" method="post" runat="server">
对照类型 <asp:DropDownList id="drplx" runat="server" AutoPostBack="True"><asp:ListItem Value="0">--请选择--</asp:ListItem><asp:ListItem Value="yx">院系</asp:ListItem><asp:ListItem Value="rkjs">任课教师</asp:ListItem><asp:ListItem Value="skjs">上课教室</asp:ListItem></asp:DropDownList>
<uc1:SearchYx id="SearchYx1" runat="server" />
<asp:RadioButton id="rdowlr" runat="server" GroupName="lr" AutoPostBack="True" Text="未录入" /> <asp:RadioButton id="rdoylr" runat="server" GroupName="lr" AutoPostBack="True" Text="已录入" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton><br>
导出 <asp:DropDownList id="lx" runat="server" AutoPostBack="True"><asp:ListItem Value="0">--请选择--</asp:ListItem><asp:ListItem Value="kcxx">课程信息</asp:ListItem><asp:ListItem Value="rkjs">任课教师</asp:ListItem><asp:ListItem Value="bjxx">开课班级</asp:ListItem><asp:ListItem Value="jcxx">上课节次</asp:ListItem></asp:DropDownList>
<asp:Label id="Label1" runat="server" Visible="False">学期</asp:Label> <asp:DropDownList id="drpxq" runat="server" Visible="False" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yjsdm" HeaderText="编码" />
<asp:BoundColumn DataField="dmmc" HeaderText="名称" />
<asp:TemplateColumn HeaderText="本科编码"><ItemTemplate><asp:TextBox id="txtbkdm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bkdm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
