<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ExamRoomAssignmentPage" %>
<html>
<head><title>学位英语考场标签</title></head>
<body>
<form id="Form1" method="post" runat="server">
学年:<asp:Label id="labnd" runat="server" />
考期:<asp:DropDownList id="dlistxq" runat="server" /> 校区:<asp:DropDownList id="CampusFilter" runat="server" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:LinkButton id="linkPrint" runat="server">打印考场标签</asp:LinkButton>
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="jslbh">
<Columns>
<asp:BoundColumn DataField="jslbh" HeaderText="教室编号" />
<asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kq" HeaderText="考期" />
<asp:BoundColumn DataField="ksxq" HeaderText="校区" />
<asp:BoundColumn DataField="kchm" HeaderText="考场号" />
<asp:BoundColumn DataField="dz" HeaderText="地点" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
<asp:BoundColumn DataField="kszh" HeaderText="起始准考证号" />
<asp:BoundColumn DataField="jszh" HeaderText="结束准考证号" />
<asp:BoundColumn DataField="jklsbh1" HeaderText="主考" />
<asp:BoundColumn DataField="jklsbh2" HeaderText="监考" />
<asp:BoundColumn DataField="jklsbh3" HeaderText="监考" />
<asp:BoundColumn DataField="jklsbh4" HeaderText="监考" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
