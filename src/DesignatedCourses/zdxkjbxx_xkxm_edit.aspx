<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkxm_edit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>重点学科项目</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>重点学科</td><td><asp:DropDownList id="drpzdxk" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="drpzdxk" ErrorMessage="请选择重点学科">*</asp:RequiredFieldValidator></td></tr>
<tr><td>项目批准号</td><td><asp:TextBox id="txtxmpzh" runat="server" /></td></tr>
<tr><td>项目名称</td><td><asp:TextBox id="txtxmmc" runat="server" /></td></tr>
<tr><td>项目负责人</td><td><asp:TextBox id="txtxmfzr" runat="server" /></td></tr>
<tr><td>负责人所在单位</td><td><asp:TextBox id="txtfzrszdw" runat="server" /></td></tr>
<tr><td>起始年月</td><td><asp:TextBox id="txtqsn" runat="server" />年<asp:DropDownList id="drpqsy" runat="server"><asp:ListItem>--请选择--</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>月</td></tr>
<tr><td>终止年月</td><td><asp:TextBox id="txtzzn" runat="server" />年<asp:DropDownList id="drpzzy" runat="server"><asp:ListItem>--请选择--</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>月</td></tr>
<tr><td>项目总经费</td><td><asp:TextBox id="txtxmzjf" runat="server" /></td></tr>
<tr><td>是否结题</td><td><asp:DropDownList id="drpsfjt" runat="server"><asp:ListItem>--请选择--</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>结题年月</td><td><asp:TextBox id="txtjtn" runat="server" />年<asp:DropDownList id="drpjty" runat="server"><asp:ListItem>--请选择--</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>月</td></tr>
<tr><td>项目到款情况</td><td><asp:TextBox id="txtxmdkqk" runat="server" /></td></tr>
<tr><td>项目组成人员</td><td><asp:TextBox id="txtxmzcy" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<div style="display:none">
<asp:TextBox id="txtywmc" runat="server" /><asp:TextBox id="txtxwxf" runat="server" /><asp:TextBox id="txtyjfx" runat="server" /><asp:TextBox id="txtgoUrlName1" runat="server" /><asp:TextBox id="txtgoUrlName2" runat="server" /><asp:TextBox id="txtgoUrlName3" runat="server" />
<asp:TextBox id="txtxkfzr" runat="server" /><asp:TextBox id="txtxm" runat="server" /><asp:TextBox id="txtxlxw" runat="server" /><asp:TextBox id="txtzc" runat="server" /><asp:TextBox id="txtemail" runat="server" /><asp:TextBox id="txtlxdh" runat="server" />
<asp:TextBox id="txtys" runat="server" /><asp:TextBox id="txtbd" runat="server" /><asp:TextBox id="txtfxfzr" runat="server" /><asp:TextBox id="txtxkzjz" runat="server" /><asp:TextBox id="txtsd" runat="server" /><igtxt:WebDateTimeEdit id="txtcsrq" runat="server" />
</div>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" Visible="False" /> <asp:LinkButton id="linkPrv" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="zdxkjbxx_xkxm.aspx">返回</asp:HyperLink>
</form>
</body></html>
