<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.BlindReviewSamplePage" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>盲审抽检</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="StudentTypeRadio1" runat="server" GroupName="xsfl" Text="硕士生" Checked="True" /><asp:RadioButton id="StudentTypeRadio3" runat="server" GroupName="xsfl" Text="博士生" /><asp:RadioButton id="StudentTypeRadio2" runat="server" GroupName="xsfl" Text="专业学位" /><asp:RadioButton id="StudentTypeRadio4" runat="server" GroupName="xsfl" Text="同等学力" />
<uc1:SearchNj id="SearchNj1" runat="server" /> 抽检比例:<asp:TextBox id="SampleRatioText" runat="server" />%
<input id="Image2" type="image" alt="抽检" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">保存抽检结果</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br />
<asp:Label id="GradeLabel" runat="server" /><asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
