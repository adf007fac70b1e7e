<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.StudentResearchReview" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生科研成果审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 年级:<asp:DropDownList id="GradeList" runat="server" /> 学生类别:<asp:DropDownList id="StudentTypeList" runat="server" />
学号:<asp:TextBox id="StudentIdBox" runat="server" /> 姓名:<asp:TextBox id="StudentNameBox" runat="server" />
<asp:RadioButton id="RadioButton2" runat="server" GroupName="zt" Text="未审核" Checked="True" AutoPostBack="True" /><asp:RadioButton id="RadioButton1" runat="server" GroupName="zt" Text="已审核" AutoPostBack="True" />
<input id="Linkbutton3" type="image" alt="查询" runat="server" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True" PageSize="8">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="cgmc" HeaderText="成果名称" />
<asp:BoundColumn DataField="hjsj" HeaderText="获奖时间" />
<asp:BoundColumn DataField="hjjb" HeaderText="获奖级别" />
<asp:BoundColumn DataField="hjdc" HeaderText="获奖等次" />
<asp:BoundColumn DataField="pm" HeaderText="排名" />
<asp:BoundColumn DataField="sfhzl" HeaderText="专利" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="撤消"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">撤消</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
