<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.EquivalentEducationDegreeView" %>
<html><head><title>同等学力申请硕士学位信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">同等学力申请硕士学位信息</asp:Label>
<asp:ValidationSummary id="valSum" runat="server" />
<table>
<tr><td>学号</td><td><asp:Label id="StudentNoLabel" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:Label id="NameLabel" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:Label id="IdNumberLabel" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="EthnicityDropDown" runat="server" /></td></tr>
<tr><td>国别</td><td><asp:DropDownList id="NationalityDropDown" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:Label id="GenderLabel" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="PoliticalStatusDropDown" runat="server" /></td></tr>
<tr><td>出生日期</td><td><asp:Label id="BirthDateLabel" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:Label id="NativePlaceLabel" runat="server" /></td></tr>
<tr><td>专业技术职务</td><td><asp:DropDownList id="ProfessionalTitleDropDown" runat="server" /></td></tr>
<tr><td>行政职务</td><td><asp:DropDownList id="AdminPostDropDown" runat="server" /></td></tr>
<tr><td>入学年月</td><td><asp:Label id="EnrollmentMonthLabel" runat="server" /></td></tr>
<tr><td>论文答辩日期</td><td><asp:Label id="ArchiveDateLabel" runat="server" /></td></tr>
<tr><td>论文类型</td><td><asp:DropDownList id="ThesisTypeDropDown" runat="server" /></td></tr>
<tr><td>国内刊物论文</td><td><asp:Label id="DomesticJournalLabel" runat="server" /></td></tr>
<tr><td>国外刊物论文</td><td><asp:Label id="ForeignJournalLabel" runat="server" /></td></tr>
<tr><td>国内会议论文</td><td><asp:Label id="DomesticConferenceLabel" runat="server" /></td></tr>
<tr><td>国际会议论文</td><td><asp:Label id="InternationalConferenceLabel" runat="server" /></td></tr>
<tr><td>SCI</td><td><asp:Label id="lblsci" runat="server" /></td></tr>
<tr><td>EI</td><td><asp:Label id="lblei" runat="server" /></td></tr>
<tr><td>ISTP</td><td><asp:Label id="lblistp" runat="server" /></td></tr>
<tr><td>国家一等奖</td><td><asp:Label id="Level1AwardLabel" runat="server" /></td></tr>
<tr><td>国家二等奖</td><td><asp:Label id="Level2AwardLabel" runat="server" /></td></tr>
<tr><td>国家三等奖</td><td><asp:Label id="Level3AwardLabel" runat="server" /></td></tr>
<tr><td>国家四等奖</td><td><asp:Label id="Level4AwardLabel" runat="server" /></td></tr>
<tr><td>省部一等奖</td><td><asp:Label id="Provincial1AwardLabel" runat="server" /></td></tr>
<tr><td>省部二等奖</td><td><asp:Label id="Provincial2AwardLabel" runat="server" /></td></tr>
<tr><td>省部三等奖</td><td><asp:Label id="Provincial3AwardLabel" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:Label id="RemarkLabel" runat="server" /></td></tr>
<tr><td>申请日期</td><td><asp:Label id="ApplyDateLabel" runat="server" /></td></tr>
<tr><td>从事本学科工作年限</td><td><asp:TextBox id="WorkYearsTextBox" runat="server" /></td></tr>
<tr><td>学历</td><td><asp:DropDownList id="EducationLevelDropDown" runat="server" /></td></tr>
<tr><td>工作单位</td><td><asp:TextBox id="WorkUnitTextBox" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:TextBox id="PostcodeTextBox" runat="server" /></td></tr>
<tr><td>通信地址</td><td><asp:TextBox id="MailAddressTextBox" runat="server" /></td></tr>
<tr><td>学习方式</td><td><asp:DropDownList id="StudyModeDropDown" runat="server" /></td></tr>
<tr><td>毕业院校</td><td><asp:DropDownList id="GraduateCollegeDropDown" runat="server" /></td></tr>
<tr><td>学位证书编号</td><td><asp:TextBox id="DegreeCertTextBox" runat="server" /></td></tr>
<tr><td>一级学科</td><td><asp:CheckBox id="PrimaryDisciplineCheckBox" runat="server" /></td></tr>
<tr><td>论文题目</td><td><asp:Label id="ThesisTitleLabel" runat="server" /></td></tr>
<tr><td>主题词</td><td><asp:Label id="ThesisKeywordsLabel" runat="server" /></td></tr>
<tr><td>获硕日期</td><td><asp:Label id="DegreeDateLabel" runat="server" /></td></tr>
<tr><td>外语语种</td><td><asp:Label id="ForeignLangNameLabel" runat="server" /></td></tr>
<tr><td>外语成绩</td><td><asp:Label id="ForeignLangScoreLabel" runat="server" /></td></tr>
<tr><td>外语考试时间</td><td><asp:Label id="ForeignLangDateLabel" runat="server" /></td></tr>
<tr><td>外语证书号</td><td><asp:Label id="ForeignLangCertNoLabel" runat="server" /></td></tr>
<tr><td>综合考试</td><td><asp:Label id="ChineseExamNameLabel" runat="server" /></td></tr>
<tr><td>综合考试成绩</td><td><asp:Label id="ChineseExamScoreLabel" runat="server" /></td></tr>
<tr><td>综合考试时间</td><td><asp:Label id="ChineseExamDateLabel" runat="server" /></td></tr>
<tr><td>综合考试证书号</td><td><asp:Label id="ChineseExamCertNoLabel" runat="server" /></td></tr>
<tr><td>学士学位门类</td><td><asp:DropDownList id="SubjectCategoryDropDown" runat="server" /></td></tr>
<tr><td>推荐人一</td><td><asp:TextBox id="Recommender1NameTextBox" runat="server" /></td></tr>
<tr><td>推荐人一单位</td><td><asp:TextBox id="Recommender1UnitTextBox" runat="server" /></td></tr>
<tr><td>推荐人一职称</td><td><asp:DropDownList id="Recommender1TitleDropDown" runat="server" /></td></tr>
<tr><td>推荐人二</td><td><asp:TextBox id="Recommender2NameTextBox" runat="server" /></td></tr>
<tr><td>推荐人二单位</td><td><asp:TextBox id="Recommender2UnitTextBox" runat="server" /></td></tr>
<tr><td>推荐人二职称</td><td><asp:DropDownList id="Recommender2TitleDropDown" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:Label id="SupervisorNameLabel" runat="server" /></td></tr>
<tr><td>导师职称</td><td><asp:Label id="SupervisorTitleLabel" runat="server" /></td></tr>
<tr><td>学士学位专业</td><td><asp:TextBox id="SchoolMajorTextBox" runat="server" /></td></tr>
<tr><td>授硕士学位院校</td><td><asp:DropDownList id="DegreeCollegeDropDown" runat="server" /></td></tr>
<tr><td>获学士学位年月</td><td><asp:TextBox id="DegreeMonthTextBox" runat="server" /></td></tr>
<tr><td>已修学分</td><td><asp:Label id="CreditsLabel" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:Label id="MajorLabel" runat="server" /></td></tr>
</table>
<asp:LinkButton id="linkExit" runat="server">关闭</asp:LinkButton>
</form>
</body></html>
