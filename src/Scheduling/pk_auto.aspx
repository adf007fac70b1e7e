<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pk_auto" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>自动排课</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="TermList" runat="server" AutoPostBack="True" /> <uc1:SearchYx id="SearchYx1" runat="server" />
<asp:Button id="Button2" runat="server" Text="查询" />
<asp:Button id="Button1" runat="server" Text="自动排课" />
最多分组:<asp:TextBox id="MaxGroupsText" runat="server" /> <asp:Button id="Button3" runat="server" Text="分组排课" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
已排班级<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="rnrs" HeaderText="容纳人数" />
<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
待排课程
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="cs" HeaderText="每周次数" />
<asp:BoundColumn DataField="js" HeaderText="每次节数" />
<asp:BoundColumn DataField="ksrq" HeaderText="开始日期" />
<asp:BoundColumn DataField="skjsbh" HeaderText="指定教室" />
<asp:BoundColumn DataField="xkrs" HeaderText="应选人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
