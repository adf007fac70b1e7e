<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pk" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>排课</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="drpxq" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" /> 课程编号:<asp:TextBox id="txtkcbh" runat="server" />
<asp:RadioButton id="Rdybpk" runat="server" GroupName="pklx" Text="一般排课" AutoPostBack="True" />
<asp:RadioButton id="Rdjzpk" runat="server" GroupName="pklx" Text="模板班排课" AutoPostBack="True" />
<asp:CheckBox id="chkrs" runat="server" Text="选课人数不超过5人" AutoPostBack="True" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">新增排课</asp:LinkButton>
<asp:LinkButton id="Linkbutton5" runat="server">模板班排课</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False">课表</asp:LinkButton>
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True" PageSize="20">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
<asp:TemplateColumn HeaderText="选课限制"><ItemTemplate><asp:LinkButton id="Linkbutton7" runat="server" CommandName="Edit">设置</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" Visible="False" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False" DataKeyField="id" PageSize="20">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
<asp:TemplateColumn HeaderText="选课限制"><ItemTemplate><asp:LinkButton id="Linkbutton6" runat="server" CommandName="Edit">设置</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" Visible="False" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
