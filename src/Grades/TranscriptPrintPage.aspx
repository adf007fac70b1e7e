<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.TranscriptPrintPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>硕士研究生成绩单打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生分类:<asp:DropDownList id="StudentTypeDropDown" runat="server">
<asp:ListItem Value="10">硕士研究生</asp:ListItem><asp:ListItem Value="11">学术型硕士</asp:ListItem><asp:ListItem Value="12">硕博连读</asp:ListItem>
</asp:DropDownList>
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> 年级:<asp:DropDownList id="GradeDropDown" runat="server" /><br>
学号从:<asp:TextBox id="StartSerialTextBox" runat="server" Width="90" /> 到:<asp:TextBox id="txtexh" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
成绩单:<asp:DropDownList id="ReportTypeDropDown" runat="server"><asp:ListItem Value="在校">在校</asp:ListItem><asp:ListItem Value="答辩">答辩</asp:ListItem></asp:DropDownList>
<asp:CheckBox id="CheckBox1" runat="server" Text="全日制格式" />
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">导出</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xwkxf" HeaderText="学位课学分" />
<asp:BoundColumn DataField="pjcj" HeaderText="平均成绩" />
<asp:TemplateColumn HeaderText="备注" />
<asp:BoundColumn DataField="zxf" HeaderText="已修总学分" DataFormatString="{0:0.#}" />
<asp:TemplateColumn HeaderText="学位课平均分" />
<asp:TemplateColumn HeaderText="绩点" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
