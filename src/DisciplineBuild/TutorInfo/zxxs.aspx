<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DisciplineBuild.TutorInfo.zxxs" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="BasicInfoTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../../SearchYx.ascx" %>
<html><head><title>在学学生</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:BasicInfoTab id="ssdsjbxxTab1" runat="server" />
<uc1:SearchYx id="SearchYx1" runat="server" />
学生类别 <asp:DropDownList id="DropDownList1" runat="server"><asp:ListItem Value="">--全部--</asp:ListItem></asp:DropDownList>
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" /> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="xslb" HeaderText="学生类别" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="sxwrq" HeaderText="授学位日期" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
