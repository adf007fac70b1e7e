<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.ExamSubjectMappingPage" %>
<html><head><title>博士招生研究方向考试科目</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>博士招生研究方向考试科目</h3>
院系 <asp:DropDownList id="DepartmentDropDown" runat="server" AutoPostBack="True"></asp:DropDownList>
专业 <asp:DropDownList id="MajorDropDown" runat="server" AutoPostBack="True"></asp:DropDownList>
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:LinkButton id="cmdSave" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
<Columns>
<asp:BoundColumn DataField="yjfxm" HeaderText="研究方向码" />
<asp:TemplateColumn HeaderText="研究方向"><ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "yjfx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="外国语"><ItemTemplate><asp:Label id="lblwgy" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "km1") %>' /><asp:DropDownList id="drpwgy" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="外国语(备选)"><ItemTemplate><asp:Label id="lblwgy1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "km11") %>' /><asp:DropDownList id="drpwgy1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课一"><ItemTemplate><asp:Label id="lblywk1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "km2") %>' /><asp:DropDownList id="drpywk1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课一(备选)"><ItemTemplate><asp:Label id="lblywk11" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "km21") %>' /><asp:DropDownList id="drpywk11" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课二"><ItemTemplate><asp:Label id="lblywk2" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "km3") %>' /><asp:DropDownList id="drpywk2" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课三"><ItemTemplate><asp:Label id="lblywk3" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "km4") %>' /><asp:DropDownList id="drpywk3" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
