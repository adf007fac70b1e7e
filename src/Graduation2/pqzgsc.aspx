<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation2.GraduateListPage2" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>拟毕业名单维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="MasterRadio" runat="server" GroupName="xsfl" Text="硕士生" Checked="True" AutoPostBack="True" /><asp:RadioButton id="DoctorRadio" runat="server" GroupName="xsfl" Text="博士生" AutoPostBack="True" />
<uc1:SearchStudentCategory id="DegreeSearchPanel" runat="server" />
毕业年度:<asp:DropDownList id="YearDropDown" runat="server" /> 学号:<asp:TextBox id="txtSearch" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="mz" HeaderText="民族" />
<asp:BoundColumn DataField="rxnf" HeaderText="入学年份" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="xysh" HeaderText="协议书号" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
