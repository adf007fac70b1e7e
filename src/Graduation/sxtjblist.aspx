<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.sxtjblist" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>毕业生推荐表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx" runat="server" /> 年级:<asp:DropDownList id="GradeYearList" runat="server" />
<asp:DropDownList id="GradeCategoryList" runat="server" Visible="False" />
学号:<asp:TextBox id="StartStudentNoBox" runat="server" />至<asp:TextBox id="txtexh" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /><br />
外语种类及水平:<asp:TextBox id="ForeignLanguage" runat="server" /> 熟练程度:<asp:TextBox id="PracticeLevel" runat="server" />
计算机水平:<asp:TextBox id="ComputerSkill" runat="server" /> 健康状况:<asp:TextBox id="HealthStatus" runat="server" /><br />
奖惩情况:<asp:TextBox id="AwardsRecord" runat="server" TextMode="MultiLine" /> 学习评语:<asp:TextBox id="StudyComment" runat="server" TextMode="MultiLine" />
学校推荐意见:<asp:TextBox id="SchoolRecommendation" runat="server" TextMode="MultiLine" /><br />
<asp:LinkButton id="cmdRefresh" runat="server">批量填写评语</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="ysmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" />
<asp:BoundColumn DataField="bysj" HeaderText="毕业时间" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="填写"><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit">填写</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
