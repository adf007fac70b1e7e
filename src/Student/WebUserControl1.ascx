<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_infotab" %>
<table><tr>
<td><img id="IMG0" runat="server" /><asp:LinkButton id="cmdMr1" runat="server" CausesValidation="False">基本信息</asp:LinkButton><img id="IMG1" runat="server" src="../images/tab_right_n.gif" /></td>
<td><img id="IMG2" runat="server" /><asp:LinkButton id="cmdMr2" runat="server" CausesValidation="False">入学信息</asp:LinkButton><img id="IMG3" runat="server" src="../images/tab_right_n.gif" /></td>
<td><img id="IMG4" runat="server" /><asp:LinkButton id="cmdMr3" runat="server" CausesValidation="False">发表论文及成果</asp:LinkButton><img id="IMG5" runat="server" src="../images/tab_right_n.gif" /></td>
<td><img id="IMG6" runat="server" /><asp:LinkButton id="cmdMr4" runat="server" CausesValidation="False">学位论文及毕业</asp:LinkButton><img id="IMG7" runat="server" src="../images/tab_right_n.gif" /></td>
<td><img id="IMG8" runat="server" /><asp:LinkButton id="cmdMr5" runat="server" CausesValidation="False">奖惩</asp:LinkButton><img id="IMG9" runat="server" src="../images/tab_right_n.gif" /></td>
<td><img id="IMG10" runat="server" /><asp:LinkButton id="cmdMr6" runat="server" CausesValidation="False">联系方式及学籍异动</asp:LinkButton><img id="IMG11" runat="server" src="../images/tab_right_n.gif" /></td>
<td><img id="IMG12" runat="server" /><asp:LinkButton id="cmdMr7" runat="server" CausesValidation="False">培养计划</asp:LinkButton><img id="IMG13" runat="server" src="../images/tab_right_n.gif" /></td>
<td><img id="IMG14" runat="server" /><asp:LinkButton id="cmdMr8" runat="server" CausesValidation="False">成绩</asp:LinkButton><img id="IMG15" runat="server" src="../images/tab_right_n.gif" /></td>
<td><img id="IMG16" runat="server" /><asp:LinkButton id="cmdMr9" runat="server" CausesValidation="False">贷款及缴费</asp:LinkButton><img id="IMG17" runat="server" src="../images/tab_right_n.gif" /></td>
</tr></table>
