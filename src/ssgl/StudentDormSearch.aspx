<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ssgl.StudentDormSearch" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>学生住宿查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
年级 <asp:DropDownList id="drpnj" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
学生类别 <asp:DropDownList id="droXWLX" runat="server" AppendDataBoundItems="True"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
性别 <asp:DropDownList id="drpxb" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList>
学生性质 <asp:DropDownList id="drpxz" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">非留学生</asp:ListItem><asp:ListItem Value="2">留学生</asp:ListItem></asp:DropDownList>
<asp:TextBox id="txtfpxh" runat="server" Visible="False" /> <input id="Image2" type="image" alt="查询" runat="server" />
<asp:Button id="btndel" runat="server" Text="删除" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="ss" HeaderText="宿舍" />
<asp:BoundColumn DataField="ksrq" HeaderText="开始日期" />
<asp:BoundColumn DataField="jzrq" HeaderText="截止日期" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
