<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.VisitingStudentPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>进修生信息转入</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="dronj" runat="server" /> <uc1:SearchYxZy id="SearchYxZy1" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
转入内容:<asp:DropDownList id="MajorDropDown" runat="server">
<asp:ListItem Value="0">成绩与培养计划</asp:ListItem>
<asp:ListItem Value="1">成绩</asp:ListItem>
<asp:ListItem Value="2">培养计划</asp:ListItem>
</asp:DropDownList>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="jxsxh" HeaderText="进修生学号" />
<asp:BoundColumn DataField="jxsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="jxssfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="xslb" HeaderText="学生类别" />
<asp:BoundColumn DataField="jxsnj" HeaderText="年级" />
<asp:BoundColumn DataField="zxsxh" HeaderText="在校生学号" />
<asp:BoundColumn DataField="zxsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xs" HeaderText="院系" />
<asp:BoundColumn DataField="zy" HeaderText="专业" />
<asp:BoundColumn DataField="zxssfzh" HeaderText="身份证号" />
<asp:BoundColumn DataField="lb" HeaderText="学生类别" />
<asp:BoundColumn DataField="zxsnj" HeaderText="年级" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnZr" runat="server" CommandName="Update">转入</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
