<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.sdsqb_list" %>
<html><head><title>导师申请表打印</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师申请表打印</b> <asp:Label id="AnalysisLabel" runat="server" /><br>
硕士生指导教师申请表: <asp:CheckBox id="AllsdCheckbox" runat="server" AutoPostBack="True" Text="全选" /><br>
<asp:CheckBox id="cksdsqbprint1" runat="server" Text="第1页" />
<asp:CheckBox id="cksdsqbprint2" runat="server" Text="第2页" />
<asp:CheckBox id="cksdsqbprint3" runat="server" Text="第3页" />
<asp:CheckBox id="cksdsqbprint4" runat="server" Text="第4页" />
<asp:CheckBox id="cksdsqbprint5" runat="server" Text="第5页" />
<asp:CheckBox id="cksdsqbprint6" runat="server" Text="第6页" />
<asp:CheckBox id="cksdsqbprint7" runat="server" Text="第7页" />
<asp:CheckBox id="cksdsqbprint8" runat="server" Text="第8页" />
<asp:CheckBox id="cksdsqbprint9" runat="server" Text="第9页" />
<asp:CheckBox id="cksdsqbprint10" runat="server" Text="第10页" />
<asp:CheckBox id="cksdsqbprint11" runat="server" Text="第11页" />
<br>博士生指导教师申请表: <asp:CheckBox id="AllbdCheckbox" runat="server" AutoPostBack="True" Text="全选" /><br>
<asp:CheckBox id="ckbdsqbprint1" runat="server" Text="第1页" />
<asp:CheckBox id="ckbdsqbprint2" runat="server" Text="第2页" />
<asp:CheckBox id="ckbdsqbprint3" runat="server" Text="第3页" />
<asp:CheckBox id="ckbdsqbprint4" runat="server" Text="第4页" />
<asp:CheckBox id="ckbdsqbprint5" runat="server" Text="第5页" />
<asp:CheckBox id="ckbdsqbprint6" runat="server" Text="第6页" />
<asp:CheckBox id="ckbdsqbprint7" runat="server" Text="第7页" />
<asp:CheckBox id="ckbdsqbprint8" runat="server" Text="第8页" />
<asp:CheckBox id="ckbdsqbprint9" runat="server" Text="第9页" />
<asp:CheckBox id="ckbdsqbprint10" runat="server" Text="第10页" />
<asp:CheckBox id="ckbdsqbprint11" runat="server" Text="第11页" />
<asp:CheckBox id="ckbdsqbprint12" runat="server" Text="第12页" />
<asp:CheckBox id="ckbdsqbprint13" runat="server" Text="第13页" />
<asp:CheckBox id="ckbdsqbprint14" runat="server" Text="第14页" />
<asp:CheckBox id="ckbdsqbprint15" runat="server" Text="第15页" />
<asp:CheckBox id="ckbdsqbprint16" runat="server" Text="第16页" />
<br><asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form></body></html>
