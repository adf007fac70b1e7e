<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation2.GraduateListPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>拟毕业名单确定</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="MasterRadio" runat="server" GroupName="xsfl" Text="硕士生" Checked="True" AutoPostBack="True" /><asp:RadioButton id="OtherTypeRadio" runat="server" GroupName="xsfl" Text="博士生" AutoPostBack="True" />
<asp:RadioButton id="UnsignedRadio" runat="server" GroupName="qd" Text="未确定" Checked="True" AutoPostBack="True" /><asp:RadioButton id="SignedRadio" runat="server" GroupName="qd" Text="已确定" AutoPostBack="True" />
<uc1:SearchStudentCategory id="SearchXlsXslb1" runat="server" />
毕业年份:<asp:TextBox id="GraduationYearBox" runat="server" /> 学号:<asp:TextBox id="txtSearch" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <input id="Image1" type="image" alt="确定所选学生" runat="server" />
单个学号:<asp:TextBox id="StudentIdBox" runat="server" /><asp:Button id="AddStudentButton" runat="server" Text="加入名单" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="mz" HeaderText="民族" />
<asp:BoundColumn DataField="rxnf" HeaderText="入学年份" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:TemplateColumn HeaderText="撤消"><ItemTemplate><asp:LinkButton id="lnkDel" runat="server" CommandName="Delete">撤消</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
