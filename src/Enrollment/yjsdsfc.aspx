<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.yjsdsfc" %>
<html><head><title>导师风采</title></head>
<body><form id="Form1" method="post" runat="server">
<table id="Table1" runat="server" border="1"><tr><td colspan="4"><asp:Label id="lbldsxm1" runat="server" /> <asp:Image id="imgPhoto" runat="server" AlternateText="照片" /></td></tr>
<tr><td>导师编号</td><td><asp:Label id="lbldsbh" runat="server" /></td><td>姓名</td><td><asp:Label id="lbldsxm" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:Label id="lbldsxb" runat="server" /></td><td>院系</td><td><asp:Label id="lblyx" runat="server" /></td></tr>
<tr><td>职称</td><td><asp:Label id="lblzc" runat="server" /></td><td>职务</td><td><asp:Label id="lblzw" runat="server" /></td></tr>
<tr><td>参加工作年月</td><td><asp:Label id="lblrzny" runat="server" /></td><td>办公电话</td><td><asp:Label id="lbldwdh" runat="server" /></td></tr>
<tr><td>电子邮件</td><td><asp:Label id="Label5" runat="server" /></td><td>从事专业</td><td><asp:Label id="lblcszy" runat="server" /></td></tr>
<tr><td>从事专业2</td><td><asp:Label id="lblcszy1" runat="server" /></td><td>从事专业3</td><td><asp:Label id="lblcszy2" runat="server" /></td></tr>
<tr><td>导师类别</td><td><asp:Label id="lbldslb" runat="server" /></td><td>最高学历</td><td><asp:Label id="lblxl" runat="server" /></td></tr>
<tr><td>最高学位</td><td><asp:Label id="lblxw" runat="server" /></td><td>批准硕导年月</td><td><asp:Label id="lblsdny" runat="server" /></td></tr>
<tr><td>批准博导年月</td><td><asp:Label id="lblbdny" runat="server" /></td><td>是否院士</td><td><asp:Label id="lblys" runat="server" /></td></tr>
<tr><td>是否招生</td><td><asp:Label id="lblcy" runat="server" /></td><td>毕业院校</td><td><asp:Label id="lblbyyx" runat="server" /></td></tr>
<tr><td>所学专业</td><td><asp:Label id="lblbyzy" runat="server" /></td><td>毕业时间</td><td><asp:Label id="lblsj" runat="server" /></td></tr>
<tr><td>是否停招</td><td><asp:Label id="lblsftz" runat="server" /></td><td>研究方向</td><td><asp:Label id="lblyjfx" runat="server" /></td></tr>
</table>
<table id="table8" runat="server"><tr><td>
<b>发表论文</b><asp:DataGrid id="dgData_bslw" runat="server" AutoGenerateColumns="False"><Columns><asp:BoundColumn DataField="lwtm" HeaderText="论文题目" /><asp:BoundColumn DataField="field1" HeaderText="作者" /><asp:BoundColumn DataField="kwmc" HeaderText="刊物名称" /><asp:BoundColumn DataField="gnw1" HeaderText="国内外" /><asp:BoundColumn DataField="ei1" HeaderText="收录" /><asp:BoundColumn DataField="jq" HeaderText="卷期" /><asp:BoundColumn DataField="pm" HeaderText="排名" /></Columns></asp:DataGrid>
<b>出版著作教材</b><asp:DataGrid id="dgData_bszz" runat="server" AutoGenerateColumns="False"><Columns><asp:BoundColumn DataField="mc" HeaderText="名称" /><asp:BoundColumn DataField="lb1" HeaderText="类别" /><asp:BoundColumn DataField="cbdw" HeaderText="出版单位" /><asp:BoundColumn DataField="rq" HeaderText="日期" /><asp:BoundColumn DataField="pm" HeaderText="排名" /></Columns></asp:DataGrid>
<b>成果获奖</b><asp:DataGrid id="dgData_bscg" runat="server" AutoGenerateColumns="False"><Columns><asp:BoundColumn DataField="cgmc" HeaderText="成果名称" /><asp:BoundColumn DataField="bjbm1" HeaderText="级别" /><asp:BoundColumn DataField="dj1" HeaderText="等级" /><asp:BoundColumn DataField="field1" HeaderText="奖项" /><asp:BoundColumn DataField="rq" HeaderText="日期" /><asp:BoundColumn DataField="zsh" HeaderText="证书号" /><asp:BoundColumn DataField="pm" HeaderText="排名" /></Columns></asp:DataGrid>
<b>主持指导工程</b><asp:DataGrid id="dgData_bsgc" runat="server" AutoGenerateColumns="False"><Columns><asp:BoundColumn DataField="xmmc" HeaderText="名称" /><asp:BoundColumn DataField="rwly1" HeaderText="任务来源" /><asp:BoundColumn DataField="wcxs" HeaderText="完成形式" /><asp:BoundColumn DataField="jdysdw" HeaderText="鉴定验收单位" /><asp:BoundColumn DataField="zyjl" HeaderText="主要结论" /><asp:BoundColumn DataField="pm" HeaderText="排名" /></Columns></asp:DataGrid>
<b>目前承担项目</b><asp:DataGrid id="dgData_bsxm" runat="server" AutoGenerateColumns="False"><Columns><asp:BoundColumn DataField="xmmc" HeaderText="项目名称" /><asp:BoundColumn DataField="xmly1" HeaderText="项目来源" /><asp:BoundColumn DataField="field11" HeaderText="项目类别" /><asp:BoundColumn DataField="qzsj" HeaderText="起讫时间" /><asp:BoundColumn DataField="kyjf" HeaderText="科研经费" /><asp:BoundColumn DataField="brcdrw" HeaderText="本人承担任务" /></Columns></asp:DataGrid>
</td></tr></table>
<asp:TextBox id="txtYJXKDM" runat="server" Visible="False" /><asp:ImageButton id="ImageButton1" runat="server" AlternateText="打印" OnClientClick="window.print();return false;" />
</form></body></html>
