<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CollegeAssessmentEntry" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>三段考核录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="StudentIdFilterBox" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:Label id="ScoreValueLabel" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="能力状况"><ItemTemplate><asp:Label id="lblnlzk" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "nlzk") %>' /><asp:DropDownList id="dronlzk" runat="server"><asp:ListItem Value="">--</asp:ListItem><asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="综合能力"><ItemTemplate><asp:Label id="lblzhnl" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "zhnl") %>' /><asp:DropDownList id="drozhnl" runat="server"><asp:ListItem Value="">--</asp:ListItem><asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="思想品德"><ItemTemplate><asp:Label id="lblsxpd" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sxpd") %>' /><asp:DropDownList id="drosxpd" runat="server"><asp:ListItem Value="">--</asp:ListItem><asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
