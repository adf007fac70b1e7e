<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.bydbjgcx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<html><head><title>毕业答辩结果查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchStudentCategory id="SearchXlsXslb1" runat="server" /> <uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br>
学号:<asp:DropDownList id="drpCode1" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxhValue" runat="server" />
姓名:<asp:DropDownList id="drpCode2" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList><asp:TextBox id="txtxmvalue" runat="server" />
答辩日期:<asp:TextBox id="txtrq" runat="server" />至<asp:TextBox id="txtrq1" runat="server" />
<asp:RadioButton id="rdoqb" runat="server" GroupName="jl" Text="全部" Checked="True" AutoPostBack="True" /><asp:RadioButton id="rdotg" runat="server" GroupName="jl" Text="通过" AutoPostBack="True" /><asp:RadioButton id="rdowtg" runat="server" GroupName="jl" Text="未通过" AutoPostBack="True" />
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xslb" HeaderText="学生类别" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="dbrq" HeaderText="答辩日期" />
<asp:BoundColumn DataField="cjbjs" HeaderText="参加表决" />
<asp:BoundColumn DataField="tys" HeaderText="同意" />
<asp:BoundColumn DataField="qqs" HeaderText="弃权" />
<asp:BoundColumn DataField="fds" HeaderText="反对" />
<asp:BoundColumn DataField="jl" HeaderText="结论" />
<asp:BoundColumn DataField="dbwyhmc" HeaderText="答辩委员会" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
