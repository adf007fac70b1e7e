<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.ClassroomInfoPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>教室信息维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 校区:<asp:DropDownList id="drpksxq" runat="server" /> 教室编号或地址:<asp:TextBox id="txtjscx" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="教室编号">
<ItemTemplate><asp:Label id="lbldm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "JSLBH") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lbldm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "JSLBH") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdm" runat="server" Columns="8" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="教室类型">
<ItemTemplate><%# ReturnJSXX(DataBinder.Eval(Container.DataItem, "JSLXBM").ToString()) %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblJSLX1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "JSLXBM") %>' /><asp:DropDownList id="droJSLX1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="droJSLX" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="所属院系">
<ItemTemplate><%# ReturnYXMC(DataBinder.Eval(Container.DataItem, "YXSH").ToString()) %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblSSYX1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "YXSH") %>' /><asp:DropDownList id="droSSYX1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="droSSYX" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="校区">
<ItemTemplate><%# ReturnXQ(DataBinder.Eval(Container.DataItem, "XQDM").ToString()) %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxq1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "XQDM") %>' /><asp:DropDownList id="drpxq1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpxq" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="教学楼">
<ItemTemplate><%# ReturnJXL(DataBinder.Eval(Container.DataItem, "JXLDM").ToString()) %></ItemTemplate>
<EditItemTemplate><asp:Label id="lbljxl1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "JXLDM") %>' /><asp:DropDownList id="drpjxl1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpjxl" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地址">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "DZ") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtDZ1" runat="server" Columns="8" Text='<%# DataBinder.Eval(Container.DataItem, "DZ") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtDZ" runat="server" Columns="8" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="上课容量">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "SKRL") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtSKRL1" runat="server" Columns="8" Text='<%# DataBinder.Eval(Container.DataItem, "SKRL") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtSKRL" runat="server" Columns="8" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="考试容量">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "KSRL") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtKSRL1" runat="server" Columns="8" Text='<%# DataBinder.Eval(Container.DataItem, "KSRL") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtKSRL" runat="server" Columns="8" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="设备">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "SB") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtMJ1" runat="server" Columns="8" Text='<%# DataBinder.Eval(Container.DataItem, "SB") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtMJ" runat="server" Columns="8" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="btnAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False" Visible="False">
<Columns>
<asp:BoundColumn DataField="JSLBH" HeaderText="教室编号" />
<asp:BoundColumn DataField="jslxmc" HeaderText="教室类型" />
<asp:BoundColumn DataField="xsmc" HeaderText="所属院系" />
<asp:BoundColumn DataField="xqmc" HeaderText="校区" />
<asp:BoundColumn DataField="jxlmc" HeaderText="教学楼" />
<asp:BoundColumn DataField="DZ" HeaderText="地址" />
<asp:BoundColumn DataField="SKRL" HeaderText="上课容量" />
<asp:BoundColumn DataField="KSRL" HeaderText="考试容量" />
<asp:BoundColumn DataField="MJ" HeaderText="面积" />
<asp:BoundColumn DataField="SB" HeaderText="设备" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
