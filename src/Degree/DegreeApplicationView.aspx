<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DegreeApplicationView" %>
<html><head><title>学位申请信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">学位申请信息</asp:Label>
<asp:ValidationSummary id="valSum" runat="server" />
<table>
<tr><td>学号</td><td><asp:Label id="StudentNo" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:Label id="StudentName" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:Label id="IdCardNumber" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:DropDownList id="EthnicGroupList" runat="server" /></td></tr>
<tr><td>国别</td><td><asp:DropDownList id="CountryList" runat="server" /></td></tr>
<tr><td>出生日期</td><td><asp:Label id="BirthDate" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:Label id="NativePlace" runat="server" /></td></tr>
<tr><td>录取类别</td><td><asp:DropDownList id="AdmissionCategoryList" runat="server" /></td></tr>
<tr><td>学习方式</td><td><asp:DropDownList id="StudyModeList" runat="server" /></td></tr>
<tr><td>入学年月</td><td><asp:Label id="EnrollmentMonth" runat="server" /></td></tr>
<tr><td>毕业年月</td><td><asp:Label id="GraduationMonth" runat="server" /></td></tr>
<tr><td>学位证书号</td><td><asp:Label id="DegreeCertificateNo" runat="server" /></td></tr>
<tr><td>论文题目</td><td><asp:Label id="ThesisTitle" runat="server" /></td></tr>
<tr><td>国内刊物论文</td><td><asp:Label id="DomesticJournalPaperCount" runat="server" /></td></tr>
<tr><td>国外刊物论文</td><td><asp:Label id="ForeignJournalPaperCount" runat="server" /></td></tr>
<tr><td>国内会议论文</td><td><asp:Label id="DomesticConferencePaperCount" runat="server" /></td></tr>
<tr><td>国际会议论文</td><td><asp:Label id="InternationalConferencePaperCount" runat="server" /></td></tr>
<tr><td>SCI</td><td><asp:Label id="lblsci" runat="server" /></td></tr>
<tr><td>EI</td><td><asp:Label id="lblei" runat="server" /></td></tr>
<tr><td>ISTP</td><td><asp:Label id="lblistp" runat="server" /></td></tr>
<tr><td>国家一等奖</td><td><asp:Label id="NationalFirstPrizeCount" runat="server" /></td></tr>
<tr><td>国家二等奖</td><td><asp:Label id="NationalSecondPrizeCount" runat="server" /></td></tr>
<tr><td>国家三等奖</td><td><asp:Label id="NationalThirdPrizeCount" runat="server" /></td></tr>
<tr><td>国家四等奖</td><td><asp:Label id="NationalFourthPrizeCount" runat="server" /></td></tr>
<tr><td>省部三等奖</td><td><asp:Label id="ProvincialThirdPrizeCount" runat="server" /></td></tr>
<tr><td>省部二等奖</td><td><asp:Label id="ProvincialSecondPrizeCount" runat="server" /></td></tr>
<tr><td>省部一等奖</td><td><asp:Label id="ProvincialFirstPrizeCount" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:DropDownList id="PoliticalStatusList" runat="server" /></td></tr>
<tr><td>学历</td><td><asp:DropDownList id="EducationLevelList" runat="server" /></td></tr>
<tr><td>学士学位门类</td><td><asp:DropDownList id="UndergraduateDisciplineCatalogList" runat="server" /></td></tr>
<tr><td>授硕士学位单位</td><td><asp:DropDownList id="AwardingUnitList" runat="server" /></td></tr>
<tr><td>学士专业</td><td><asp:TextBox id="UndergraduateMajor" runat="server" /></td></tr>
<tr><td>授硕士学位专业</td><td><asp:DropDownList id="AwardedMajorList" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:Label id="Gender" runat="server" /></td></tr>
<tr><td>单位类别</td><td><asp:DropDownList id="AffiliationTypeList" runat="server" /></td></tr>
<tr><td>毕业院校</td><td><asp:DropDownList id="UndergraduateCollegeList" runat="server" /></td></tr>
<tr><td>研究生院校</td><td><asp:DropDownList id="GraduateCollegeList" runat="server" /></td></tr>
<tr><td>授学位院校</td><td><asp:DropDownList id="AwardingInstitutionList" runat="server" /></td></tr>
<tr><td>获硕士学位年月</td><td><asp:TextBox id="DegreeAwardMonth" runat="server" /></td></tr>
<tr><td>学位授予单位</td><td><asp:Label id="AffiliatedInstitutionName" runat="server" /></td></tr>
<tr><td>单位代码</td><td><asp:Label id="AffiliatedInstitutionCode" runat="server" /></td></tr>
<tr><td>一级学科</td><td><asp:CheckBox id="GraduateDisciplineCheck" runat="server" /></td></tr>
<tr><td>申请学位专业</td><td><asp:DropDownList id="ReportedMajorList" runat="server" /></td></tr>
<tr><td>学位编号</td><td><asp:Label id="DegreeNo" runat="server" /></td></tr>
<tr><td>论文字数</td><td><asp:Label id="ThesisPageCount" runat="server" /></td></tr>
<tr><td>主题词</td><td><asp:Label id="ThesisWordCount" runat="server" /></td></tr>
<tr><td>签字日期</td><td><asp:Label id="ThesisSignDate" runat="server" /></td></tr>
<tr><td>选题来源</td><td><asp:DropDownList id="ThesisSourceSystemList" runat="server" /></td></tr>
<tr><td>答辩日期</td><td><asp:Label id="DefenseDate" runat="server" /></td></tr>
<tr><td>论文类型</td><td><asp:DropDownList id="ThesisTypeList" runat="server" /></td></tr>
<tr><td>成果总数</td><td><asp:Label id="AchievementTotal" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:Label id="Remarks" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:Label id="SupervisorName" runat="server" /></td></tr>
<tr><td>授学位日期</td><td><asp:TextBox id="ReportDate" runat="server" /></td></tr>
<tr><td>授学位门类</td><td><asp:DropDownList id="AwardedDisciplineCatalogList" runat="server" /></td></tr>
</table>
<asp:LinkButton id="linkExit" runat="server">关闭</asp:LinkButton>
</form>
</body></html>
