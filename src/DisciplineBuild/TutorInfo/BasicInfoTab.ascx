<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.DisciplineBuild.TutorInfo.BasicInfoTab" %>
<table><tr>
<td><img id="IMG0" runat="server" /><asp:LinkButton id="BasicInfoTabLink" runat="server" CausesValidation="False">基本信息</asp:LinkButton><img id="IMG1" runat="server" /></td>
<td><img id="IMG2" runat="server" /><asp:LinkButton id="SupervisedStudentsTabLink" runat="server" CausesValidation="False">已指导学生</asp:LinkButton><img id="IMG3" runat="server" /></td>
<td><img id="IMG4" runat="server" /><asp:LinkButton id="EnrolledStudentsTabLink" runat="server" CausesValidation="False">在学学生</asp:LinkButton><img id="IMG5" runat="server" /></td>
<td><img id="IMG6" runat="server" /><asp:LinkButton id="ApplicationForm3TabLink" runat="server" CausesValidation="False">申请表3</asp:LinkButton><img id="IMG7" runat="server" /></td>
<td><img id="IMG8" runat="server" /><asp:LinkButton id="ApplicationForm4TabLink" runat="server" CausesValidation="False">申请表4</asp:LinkButton><img id="IMG9" runat="server" /></td>
<td><img id="IMG10" runat="server" /><asp:LinkButton id="ApplicationForm5TabLink" runat="server" CausesValidation="False">申请表5</asp:LinkButton><img id="IMG11" runat="server" /></td>
<td><img id="IMG12" runat="server" /><asp:LinkButton id="ApplicationForm6TabLink" runat="server" CausesValidation="False">申请表6</asp:LinkButton><img id="IMG13" runat="server" /></td>
<td><img id="IMG14" runat="server" /><asp:LinkButton id="ApplicationForm7TabLink" runat="server" CausesValidation="False">申请表7</asp:LinkButton><img id="IMG15" runat="server" /></td>
<td><img id="IMG16" runat="server" /><asp:LinkButton id="ApplicationForm8TabLink" runat="server" CausesValidation="False">申请表8</asp:LinkButton><img id="IMG17" runat="server" /></td>
<td><img id="IMG18" runat="server" /><asp:LinkButton id="ApplicationForm9TabLink" runat="server" CausesValidation="False">申请表9</asp:LinkButton><img id="IMG19" runat="server" /></td>
</tr></table>
