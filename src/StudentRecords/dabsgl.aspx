<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.dabsgl" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>档案报送管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="rdoxls" runat="server" GroupName="xsfl" Text="学历生" AutoPostBack="True" />
<asp:RadioButton id="rdozyxw" runat="server" GroupName="xsfl" Text="专业学位研究生" AutoPostBack="True" />
<asp:RadioButton id="rdotdxl" runat="server" GroupName="xsfl" Text="同等学力人员" AutoPostBack="True" /><br>
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br>
<uc1:SeachSel id="SeachSel1" runat="server" /> <uc1:SeachSel id="SeachSel2" runat="server" /><br>
<uc1:SeachSel id="SeachSel3" runat="server" /> <uc1:SeachSel id="SeachSel4" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True" DataKeyField="xh">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" ReadOnly="True" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" ReadOnly="True" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" ReadOnly="True" />
<asp:BoundColumn DataField="rxqgzdw" HeaderText="原工作单位" ReadOnly="True" />
<asp:TemplateColumn HeaderText="档案接收单位地址"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dwdz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtdwdz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dwdz") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="机要号"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jyh") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtjyh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jyh") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="寄出时间"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jcsj") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtjcsj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jcsj") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="tjsj" HeaderText="档案提交时间" ReadOnly="True" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton></ItemTemplate><EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update">更新</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
