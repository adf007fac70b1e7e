<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation2.QualificationListPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>派遣资格库上报</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="MasterRadio" runat="server" GroupName="xsfl" Text="硕士生" Checked="True" AutoPostBack="True" /><asp:RadioButton id="OtherTypeRadio" runat="server" GroupName="xsfl" Text="博士生" AutoPostBack="True" />
<uc1:SearchStudentCategory id="SearchXlsXslb1" runat="server" />
毕业年度:<asp:DropDownList id="YearDropDown" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="cmdAdd" runat="server">导出上报库</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="登记"><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Update">登记</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="mz" HeaderText="民族" />
<asp:BoundColumn DataField="rxnf" HeaderText="入学年份" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="xysh" HeaderText="协议书号" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
