<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.InvigilatorAssignmentPage" %>
<html>
<head><title>学位英语监考安排</title></head>
<body>
<form id="Form1" method="post" runat="server">
学年:<asp:Label id="labnd" runat="server" />
考期:<asp:DropDownList id="dlistxq" runat="server" /> 校区:<asp:DropDownList id="campusList" runat="server" />
<asp:TextBox id="studentNumberBox" runat="server" Visible="False" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:LinkButton id="btnSave" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdAdd" runat="server" Visible="False" /><asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="jslbh">
<Columns>
<asp:BoundColumn DataField="jslbh" HeaderText="教室编号" />
<asp:BoundColumn DataField="kq" HeaderText="考期" />
<asp:BoundColumn DataField="ksxq" HeaderText="校区" />
<asp:BoundColumn DataField="kchm" HeaderText="考场号" />
<asp:BoundColumn DataField="dz" HeaderText="地点" />
<asp:BoundColumn DataField="ksrs" HeaderText="人数" />
<asp:BoundColumn DataField="kszh" HeaderText="起始准考证号" />
<asp:BoundColumn DataField="jszh" HeaderText="结束准考证号" />
<asp:TemplateColumn HeaderText="主考"><ItemTemplate><asp:TextBox id="jkls1" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "jklsbh1") %>' /><asp:Label id="jklsid1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "jklsid1") %>' /><asp:LinkButton id="LinkButton2" runat="server" CommandName="Edit">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="监考一"><ItemTemplate><asp:TextBox id="jkls2" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "jklsbh2") %>' /><asp:Label id="jklsid2" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "jklsid2") %>' /><asp:LinkButton id="LinkButton3" runat="server" CommandName="Cancel">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="监考二"><ItemTemplate><asp:TextBox id="jkls3" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "jklsbh3") %>' /><asp:Label id="jklsid3" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "jklsid3") %>' /><asp:LinkButton id="LinkButton4" runat="server" CommandName="Delete">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="监考三"><ItemTemplate><asp:TextBox id="jkls4" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "jklsbh4") %>' /><asp:Label id="jklsid4" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "jklsid4") %>' /><asp:LinkButton id="LinkButton5" runat="server" CommandName="jk4">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">取消</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table id="invigilatorTable" runat="server"><tr><td>
单位:<asp:TextBox id="invigilatorSearchBox" runat="server" /> <asp:LinkButton id="Linkbutton4" runat="server">查找</asp:LinkButton>
<asp:ImageButton id="Imagebutton3" runat="server" AlternateText="关闭" />
<asp:DataGrid id="invigilatorGrid" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="ssdw" HeaderText="单位" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton6" runat="server" CommandName="Update">选定</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
</form>
</body>
</html>
