<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DefenseResultPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>毕业答辩结果</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学生类别:<asp:DropDownList id="DrpStudentType" runat="server" />
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="TxtStudentName" runat="server" />
答辩日期:<asp:TextBox id="TxtDate" runat="server" />至<asp:TextBox id="TxtDateEnd" runat="server" />
<asp:RadioButton id="RadioAll" runat="server" GroupName="jg" Text="全部" AutoPostBack="True" Checked="True" />
<asp:RadioButton id="rdotg" runat="server" GroupName="jg" Text="通过" AutoPostBack="True" />
<asp:RadioButton id="RadioFailed" runat="server" GroupName="jg" Text="未通过" AutoPostBack="True" />
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" >
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="dbrq" HeaderText="答辩日期" />
<asp:BoundColumn DataField="cjbjs" HeaderText="参加表决" />
<asp:BoundColumn DataField="tys" HeaderText="同意" />
<asp:BoundColumn DataField="fds" HeaderText="反对" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="jl" HeaderText="结论" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
