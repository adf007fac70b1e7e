<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.jzsk_pkedit_fxls" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>集中授课排课</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">cmdAdd</asp:LinkButton>
<asp:CheckBoxList id="chkxslb" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:TextBox id="txtzy" runat="server" />
<asp:DropDownList id="txtKCJBM" runat="server" />
<asp:DropDownList id="txtKCLBM" runat="server" />
<asp:TextBox id="txtKCXF" runat="server" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtKCXF" ValidationExpression="\d+(\.\d+)?" ErrorMessage="学分须为数字">*</asp:RegularExpressionValidator>
<asp:TextBox id="txtKCZXS" runat="server" AutoPostBack="True" />
<asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtKCZXS" ValidationExpression="\d+" ErrorMessage="学时须为整数">*</asp:RegularExpressionValidator>
<asp:DropDownList id="txtKKJJ" runat="server" />
<asp:DropDownList id="txtJLCS" runat="server" />
<asp:TextBox id="txtKCJJ" runat="server" />
<asp:TextBox id="txtKCYQ" runat="server" />
<asp:TextBox id="txtQXKC" runat="server" />
<asp:TextBox id="txtckwx" runat="server" />
<asp:TextBox id="txtBZ" runat="server" />
<asp:TextBox id="txtsj" runat="server" />
<asp:TextBox id="txtbjmc" runat="server" />
<asp:TextBox id="txtkcbh" runat="server" />
<asp:CheckBox id="txtkkfs" runat="server" />
<asp:TextBox id="txtzjjsxm" runat="server" />
<asp:TextBox id="txtzjjsbh" runat="server" />
<asp:TextBox id="txtskfs" runat="server" />
<asp:TextBox id="txtjsmc" runat="server" />
<asp:TextBox id="txtrnrs" runat="server" />
<asp:TextBox id="txtjsrnrs" runat="server" />
<asp:TextBox id="txtjslx" runat="server" />
<asp:TextBox id="txtrnbxrs" runat="server" />
<asp:TextBox id="txtrnxxrs" runat="server" />
<asp:TextBox id="txtfjjs" runat="server" />
<asp:TextBox id="txtjsbh" runat="server" />
<asp:TextBox id="txtkcmc" runat="server" />
<table id="tbljs" runat="server"><tr><td></td></tr></table>
<table id="tblkc" runat="server"><tr><td></td></tr></table>
<asp:Label id="Label2" runat="server" />
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="ImageButton1" />
<asp:ImageButton id="Imagebutton2" runat="server" AlternateText="Imagebutton2" />
<asp:ImageButton id="Imagebutton3" runat="server" AlternateText="Imagebutton3" />
<asp:LinkButton id="choosekc" runat="server">choosekc</asp:LinkButton>
<asp:LinkButton id="LinkButton1" runat="server">LinkButton1</asp:LinkButton>
<asp:LinkButton id="LinkButton2" runat="server">LinkButton2</asp:LinkButton>
<table id="tblrkjs" runat="server"><tr><td></td></tr></table>
<asp:LinkButton id="cmdSeachEmp" runat="server">cmdSeachEmp</asp:LinkButton>
<asp:DataGrid id="dgDatakc" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14"><Columns><asp:BoundColumn DataField="kcbh" HeaderText="kcbh" /><asp:BoundColumn DataField="kcmc" HeaderText="kcmc" /><asp:BoundColumn DataField="kcxf" HeaderText="kcxf" /><asp:BoundColumn DataField="kczxs" HeaderText="kczxs" /><asp:BoundColumn DataField="kkfs" HeaderText="kkfs" /><asp:BoundColumn DataField="jsbh" HeaderText="jsbh" /><asp:BoundColumn DataField="jsxm" HeaderText="jsxm" /><asp:BoundColumn DataField="jsml" HeaderText="jsml" /><asp:BoundColumn DataField="sj" HeaderText="sj" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSel" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:TextBox id="txtSeachkc" runat="server" />
<asp:TextBox id="txtsearchrkjs" runat="server" />
<asp:LinkButton id="Linkbutton4" runat="server">Linkbutton4</asp:LinkButton>
<asp:DataGrid id="dgDatarkjs" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14"><Columns><asp:BoundColumn DataField="jsbh" HeaderText="jsbh" /><asp:BoundColumn DataField="jsxm" HeaderText="jsxm" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSel" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:LinkButton id="Linkbutton6" runat="server">Linkbutton6</asp:LinkButton>
<asp:TextBox id="txtsearchjs" runat="server" />
<asp:DataGrid id="dgDataJs" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14"><Columns><asp:BoundColumn DataField="jslbh" HeaderText="jslbh" /><asp:BoundColumn DataField="dz" HeaderText="dz" /><asp:BoundColumn DataField="skrl" HeaderText="skrl" /><asp:BoundColumn DataField="jslx" HeaderText="jslx" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSel" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Label id="Label1" runat="server" />
<asp:Label id="Label4" runat="server" />
<asp:Label id="Label5" runat="server" />
<asp:Label id="Label6" runat="server" />
<asp:Label id="Label7" runat="server" />
<asp:Label id="Label8" runat="server" />
<asp:Label id="Label9" runat="server" />
<asp:RadioButtonList id="rblYf" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" AutoPostBack="True" />
<asp:ValidationSummary id="valSum" runat="server" />
<asp:Label id="lbl1" runat="server" />
<asp:CheckBoxList id="CheckBoxList1" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList2" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList3" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:Label id="Label10" runat="server" />
<asp:CheckBoxList id="CheckBoxList4" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList5" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList6" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList7" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:Label id="Label11" runat="server" />
<asp:Label id="lbl2" runat="server" />
<asp:Label id="lbl5" runat="server" />
<asp:Label id="lbl6" runat="server" />
<asp:Label id="lbl7" runat="server" />
<table id="tblchosksj" runat="server"><tr><td></td></tr></table>
<asp:LinkButton id="LinkButton8" runat="server">LinkButton8</asp:LinkButton>
<asp:Label id="Label3" runat="server" />
<asp:Label id="Label12" runat="server" />
<asp:Label id="Label13" runat="server" />
<asp:Label id="Label14" runat="server" />
<asp:Label id="Label15" runat="server" />
<asp:Label id="Label16" runat="server" />
<asp:Label id="Label17" runat="server" />
<asp:Label id="Label18" runat="server" />
<asp:Label id="Label19" runat="server" />
<asp:Label id="Label20" runat="server" />
<asp:Label id="Label21" runat="server" />
<asp:Label id="Label22" runat="server" />
<asp:Label id="Label23" runat="server" />
<asp:Label id="Label24" runat="server" />
<asp:Label id="Label25" runat="server" />
<asp:Label id="Label26" runat="server" />
<asp:Label id="Label27" runat="server" />
<asp:Label id="Label28" runat="server" />
<asp:Label id="Label29" runat="server" />
<asp:Label id="Label30" runat="server" />
<asp:Label id="Label31" runat="server" />
<asp:Label id="Label32" runat="server" />
<asp:Label id="Label33" runat="server" />
<asp:Label id="Label34" runat="server" />
<asp:Label id="Label35" runat="server" />
<asp:Label id="Label36" runat="server" />
<asp:Label id="Label37" runat="server" />
<asp:Label id="Label38" runat="server" />
<asp:Label id="Label39" runat="server" />
<asp:Label id="Label40" runat="server" />
<asp:Label id="Label41" runat="server" />
<asp:Label id="Label42" runat="server" />
<asp:Label id="Label43" runat="server" />
<asp:Label id="Label44" runat="server" />
<asp:Label id="Label45" runat="server" />
<asp:Label id="Label46" runat="server" />
<asp:Label id="Label47" runat="server" />
<asp:Label id="Label48" runat="server" />
<asp:Label id="Label49" runat="server" />
<asp:Label id="Label50" runat="server" />
<asp:Label id="Label51" runat="server" />
<asp:Label id="Label52" runat="server" />
<asp:Label id="Label53" runat="server" />
<asp:Label id="Label54" runat="server" />
<asp:Label id="Label55" runat="server" />
<asp:Label id="Label56" runat="server" />
<asp:Label id="Label57" runat="server" />
<asp:Label id="Label58" runat="server" />
<asp:Label id="Label59" runat="server" />
<asp:Label id="Label60" runat="server" />
<asp:Label id="Label61" runat="server" />
<asp:Label id="Label62" runat="server" />
<asp:Label id="Label63" runat="server" />
<asp:Label id="Label64" runat="server" />
<asp:Label id="Label65" runat="server" />
<asp:Label id="Label66" runat="server" />
<asp:Label id="Label67" runat="server" />
<asp:Label id="Label68" runat="server" />
<asp:Label id="Label69" runat="server" />
<asp:Label id="Label70" runat="server" />
<asp:Label id="Label71" runat="server" />
<asp:Label id="Label72" runat="server" />
<asp:Label id="Label73" runat="server" />
<asp:Label id="Label74" runat="server" />
<asp:Label id="Label75" runat="server" />
<asp:Label id="Label76" runat="server" />
<asp:Label id="Label77" runat="server" />
<asp:Label id="Label78" runat="server" />
<asp:Label id="Label79" runat="server" />
<asp:Label id="Label80" runat="server" />
<asp:Label id="Label81" runat="server" />
<asp:Label id="Label82" runat="server" />
<asp:Label id="Label83" runat="server" />
<asp:Label id="Label84" runat="server" />
<asp:Label id="Label85" runat="server" />
<asp:Label id="Label86" runat="server" />
<asp:Label id="Label87" runat="server" />
<asp:Label id="Label88" runat="server" />
<asp:Label id="Label89" runat="server" />
<asp:Label id="Label90" runat="server" />
<asp:Label id="Label91" runat="server" />
<asp:Label id="Label92" runat="server" />
<asp:Label id="Label93" runat="server" />
<asp:Label id="Label94" runat="server" />
<asp:Label id="Label95" runat="server" />
<asp:Label id="Label96" runat="server" />
<asp:Label id="Label97" runat="server" />
<asp:Label id="Label98" runat="server" />
<asp:Label id="Label99" runat="server" />
<asp:Label id="Label100" runat="server" />
<asp:Label id="Label101" runat="server" />
<asp:Label id="Label102" runat="server" />
<asp:Label id="Label103" runat="server" />
<asp:Label id="Label104" runat="server" />
<asp:Label id="Label105" runat="server" />
<asp:Label id="Label106" runat="server" />
<asp:Label id="Label107" runat="server" />
<asp:Label id="Label108" runat="server" />
<asp:Label id="Label109" runat="server" />
<asp:Label id="Label110" runat="server" />
<asp:Label id="Label111" runat="server" />
<asp:Label id="Label112" runat="server" />
<asp:Label id="Label113" runat="server" />
<asp:Label id="Label114" runat="server" />
<asp:Label id="Label115" runat="server" />
<asp:Label id="Label116" runat="server" />
<asp:Label id="Label117" runat="server" />
<asp:Label id="Label118" runat="server" />
<asp:Label id="Label119" runat="server" />
<asp:Label id="Label120" runat="server" />
<asp:Label id="Label121" runat="server" />
<asp:Label id="Label122" runat="server" />
<asp:Label id="Label123" runat="server" />
<asp:Label id="Label124" runat="server" />
<asp:Label id="Label125" runat="server" />
<asp:Label id="Label126" runat="server" />
<asp:Label id="Label127" runat="server" />
<asp:Label id="Label128" runat="server" />
<asp:Label id="Label129" runat="server" />
<asp:Label id="Label130" runat="server" />
<asp:Label id="Label131" runat="server" />
<asp:Label id="Label132" runat="server" />
<asp:Label id="Label133" runat="server" />
<asp:Label id="Label134" runat="server" />
<asp:Label id="Label135" runat="server" />
<asp:Label id="Label136" runat="server" />
<asp:Label id="Label137" runat="server" />
<asp:Label id="Label138" runat="server" />
<asp:Label id="Label139" runat="server" />
<asp:Label id="Label140" runat="server" />
<asp:Label id="Label141" runat="server" />
<asp:Label id="Label142" runat="server" />
<asp:Label id="Label143" runat="server" />
<asp:Label id="Label144" runat="server" />
<asp:Label id="Label145" runat="server" />
<asp:Label id="Label146" runat="server" />
<asp:Label id="Label147" runat="server" />
<asp:Label id="Label148" runat="server" />
<asp:Label id="Label149" runat="server" />
<asp:Label id="Label150" runat="server" />
<asp:Label id="Label151" runat="server" />
<asp:Label id="Label152" runat="server" />
<asp:Label id="Label153" runat="server" />
<asp:Label id="Label154" runat="server" />
<asp:Label id="Label155" runat="server" />
<asp:Label id="Label156" runat="server" />
<asp:Label id="Label157" runat="server" />
<asp:Label id="Label158" runat="server" />
<asp:Label id="Label159" runat="server" />
<asp:Label id="Label160" runat="server" />
<asp:Label id="Label161" runat="server" />
<asp:Label id="Label162" runat="server" />
<asp:Label id="Label163" runat="server" />
<asp:Label id="Label164" runat="server" />
<asp:Label id="Label165" runat="server" />
<asp:Label id="Label166" runat="server" />
<asp:Label id="Label167" runat="server" />
<asp:Label id="Label168" runat="server" />
<asp:Label id="Label169" runat="server" />
<asp:Label id="Label170" runat="server" />
<asp:Label id="Label171" runat="server" />
<asp:Label id="Label172" runat="server" />
<asp:Label id="Label173" runat="server" />
<asp:Label id="Label174" runat="server" />
<asp:Label id="Label175" runat="server" />
<asp:Label id="Label176" runat="server" />
<asp:Label id="Label177" runat="server" />
<asp:Label id="Label178" runat="server" />
<asp:Label id="Label179" runat="server" />
<asp:Label id="Label180" runat="server" />
<asp:Label id="Label181" runat="server" />
<asp:Label id="Label182" runat="server" />
<asp:Label id="Label183" runat="server" />
<asp:Button id="Button1" runat="server" Text="Button1" />
<asp:Button id="Button2" runat="server" Text="Button2" />
<asp:Button id="Button3" runat="server" Text="Button3" />
<asp:DataGrid id="dgDataXs1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14"><Columns><asp:BoundColumn DataField="xh" HeaderText="xh" /><asp:BoundColumn DataField="xm" HeaderText="xm" /><asp:BoundColumn DataField="zymc" HeaderText="zymc" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSel" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:LinkButton id="Linkbutton11" runat="server">Linkbutton11</asp:LinkButton>
<table id="tblchoskxs" runat="server"><tr><td></td></tr></table>
<asp:ImageButton id="Imagebutton4" runat="server" AlternateText="Imagebutton4" />
<table id="tblskxs" runat="server"><tr><td></td></tr></table>
<asp:DropDownList id="drpxslb" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="btnSearch" />
<asp:Label id="lblbxrs" runat="server" />
<asp:Label id="lblxxrs" runat="server" />
<asp:CheckBoxList id="chklistrgap" runat="server" DataTextField="xm" DataValueField="xh" RepeatLayout="Flow" />
<asp:CheckBoxList id="chklistwsxk" runat="server" DataTextField="xm" DataValueField="xh" RepeatLayout="Flow" />
<asp:LinkButton id="Linkbutton13" runat="server">Linkbutton13</asp:LinkButton>
<asp:LinkButton id="Linkbutton12" runat="server">Linkbutton12</asp:LinkButton>
<asp:DropDownList id="DropDownList1" runat="server" />
<asp:DropDownList id="drpweek1" runat="server" />
<asp:DropDownList id="drpweek2" runat="server" />
<asp:TextBox id="txtsksjms" runat="server" />
<asp:LinkButton id="Linkbutton14" runat="server">Linkbutton14</asp:LinkButton>
<asp:LinkButton id="Linkbutton15" runat="server">Linkbutton15</asp:LinkButton>
<asp:DropDownList id="droyx" runat="server" />
<asp:Label id="lblskfs" runat="server" />
<asp:DropDownList id="txtYXSH" runat="server" />
<asp:DropDownList id="droxxxq" runat="server" />
<asp:TextBox id="txtxh" runat="server" />
<asp:TextBox id="txtxh1" runat="server" />
<asp:TextBox id="txtbxh" runat="server" />
<asp:TextBox id="txtexh" runat="server" />
<asp:Button id="btnxz" runat="server" Text="btnxz" />
<asp:Button id="btnxh" runat="server" Text="btnxh" />
<asp:TextBox id="txtxh2" runat="server" />
<asp:TextBox id="txtxh_2" runat="server" />
<asp:Button id="btnxz_wsxk" runat="server" Text="btnxz_wsxk" />
<asp:TextBox id="txtexh_wsxk" runat="server" />
<asp:TextBox id="txtbxh_wsxk" runat="server" />
<asp:TextBox id="txtcxxsxh" runat="server" />
<asp:Button id="btncxxs" runat="server" Text="btncxxs" />
<asp:TextBox id="txthkxsxh" runat="server" />
<asp:Button id="btnhkxs" runat="server" Text="btnhkxs" />
<asp:RadioButton id="lblggjs" runat="server" GroupName="gjs" AutoPostBack="True" />
<asp:RadioButton id="lblbyx" runat="server" GroupName="gjs" AutoPostBack="True" />
<asp:CheckBox id="chkxwkxs" runat="server" />
<asp:CheckBox id="chkjxs" runat="server" />
<asp:LinkButton id="btnClose" runat="server">btnClose</asp:LinkButton>
<asp:CheckBox id="chksfyz" runat="server" />
<asp:RadioButton id="lblqtyx" runat="server" GroupName="gjs" AutoPostBack="True" />
<asp:TextBox id="txtbjsm" runat="server" />
<uc1:SearchNj id="SearchNj1" runat="server" />
<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" />
<asp:DropDownList id="drpzy" runat="server" />
<igtxt:WebDateTimeEdit id="txtkssksj" runat="server" />
<igtxt:WebDateTimeEdit id="txtjssksj" runat="server" />
<asp:ImageButton id="btnsksjqd" runat="server" AlternateText="btnsksjqd" />
<asp:DropDownList id="drpxxfs" runat="server" />
<asp:DropDownList id="drpypbj" runat="server" />
<asp:DropDownList id="drpxxdd" runat="server" />
<asp:DropDownList id="drpzyxwbj" runat="server" />
<asp:DropDownList id="drpzyxwbjnj" runat="server" AutoPostBack="True" />
<table id="week1" runat="server"><tr><td><asp:Label id="lbl11" runat="server" /><br /><asp:CheckBoxList id="chk11" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl12" runat="server" /><br /><asp:CheckBoxList id="chk12" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl13" runat="server" /><br /><asp:CheckBoxList id="chk13" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl14" runat="server" /><br /><asp:CheckBoxList id="chk14" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl15" runat="server" /><br /><asp:CheckBoxList id="chk15" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl16" runat="server" /><br /><asp:CheckBoxList id="chk16" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl17" runat="server" /><br /><asp:CheckBoxList id="chk17" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week2" runat="server"><tr><td><asp:Label id="lbl21" runat="server" /><br /><asp:CheckBoxList id="chk21" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl22" runat="server" /><br /><asp:CheckBoxList id="chk22" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl23" runat="server" /><br /><asp:CheckBoxList id="chk23" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl24" runat="server" /><br /><asp:CheckBoxList id="chk24" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl25" runat="server" /><br /><asp:CheckBoxList id="chk25" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl26" runat="server" /><br /><asp:CheckBoxList id="chk26" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl27" runat="server" /><br /><asp:CheckBoxList id="chk27" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week3" runat="server"><tr><td><asp:Label id="lbl31" runat="server" /><br /><asp:CheckBoxList id="chk31" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl32" runat="server" /><br /><asp:CheckBoxList id="chk32" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl33" runat="server" /><br /><asp:CheckBoxList id="chk33" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl34" runat="server" /><br /><asp:CheckBoxList id="chk34" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl35" runat="server" /><br /><asp:CheckBoxList id="chk35" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl36" runat="server" /><br /><asp:CheckBoxList id="chk36" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl37" runat="server" /><br /><asp:CheckBoxList id="chk37" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week4" runat="server"><tr><td><asp:Label id="lbl41" runat="server" /><br /><asp:CheckBoxList id="chk41" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl42" runat="server" /><br /><asp:CheckBoxList id="chk42" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl43" runat="server" /><br /><asp:CheckBoxList id="chk43" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl44" runat="server" /><br /><asp:CheckBoxList id="chk44" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl45" runat="server" /><br /><asp:CheckBoxList id="chk45" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl46" runat="server" /><br /><asp:CheckBoxList id="chk46" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl47" runat="server" /><br /><asp:CheckBoxList id="chk47" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week5" runat="server"><tr><td><asp:Label id="lbl51" runat="server" /><br /><asp:CheckBoxList id="chk51" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl52" runat="server" /><br /><asp:CheckBoxList id="chk52" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl53" runat="server" /><br /><asp:CheckBoxList id="chk53" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl54" runat="server" /><br /><asp:CheckBoxList id="chk54" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl55" runat="server" /><br /><asp:CheckBoxList id="chk55" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl56" runat="server" /><br /><asp:CheckBoxList id="chk56" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl57" runat="server" /><br /><asp:CheckBoxList id="chk57" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week6" runat="server"><tr><td><asp:Label id="lbl61" runat="server" /><br /><asp:CheckBoxList id="chk61" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl62" runat="server" /><br /><asp:CheckBoxList id="chk62" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl63" runat="server" /><br /><asp:CheckBoxList id="chk63" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl64" runat="server" /><br /><asp:CheckBoxList id="chk64" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl65" runat="server" /><br /><asp:CheckBoxList id="chk65" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl66" runat="server" /><br /><asp:CheckBoxList id="chk66" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl67" runat="server" /><br /><asp:CheckBoxList id="chk67" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week7" runat="server"><tr><td><asp:Label id="lbl71" runat="server" /><br /><asp:CheckBoxList id="chk71" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl72" runat="server" /><br /><asp:CheckBoxList id="chk72" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl73" runat="server" /><br /><asp:CheckBoxList id="chk73" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl74" runat="server" /><br /><asp:CheckBoxList id="chk74" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl75" runat="server" /><br /><asp:CheckBoxList id="chk75" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl76" runat="server" /><br /><asp:CheckBoxList id="chk76" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl77" runat="server" /><br /><asp:CheckBoxList id="chk77" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week8" runat="server"><tr><td><asp:Label id="lbl81" runat="server" /><br /><asp:CheckBoxList id="chk81" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl82" runat="server" /><br /><asp:CheckBoxList id="chk82" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl83" runat="server" /><br /><asp:CheckBoxList id="chk83" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl84" runat="server" /><br /><asp:CheckBoxList id="chk84" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl85" runat="server" /><br /><asp:CheckBoxList id="chk85" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl86" runat="server" /><br /><asp:CheckBoxList id="chk86" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl87" runat="server" /><br /><asp:CheckBoxList id="chk87" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week9" runat="server"><tr><td><asp:Label id="lbl91" runat="server" /><br /><asp:CheckBoxList id="chk91" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl92" runat="server" /><br /><asp:CheckBoxList id="chk92" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl93" runat="server" /><br /><asp:CheckBoxList id="chk93" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl94" runat="server" /><br /><asp:CheckBoxList id="chk94" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl95" runat="server" /><br /><asp:CheckBoxList id="chk95" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl96" runat="server" /><br /><asp:CheckBoxList id="chk96" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl97" runat="server" /><br /><asp:CheckBoxList id="chk97" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week10" runat="server"><tr><td><asp:Label id="lbl101" runat="server" /><br /><asp:CheckBoxList id="chk101" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl102" runat="server" /><br /><asp:CheckBoxList id="chk102" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl103" runat="server" /><br /><asp:CheckBoxList id="chk103" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl104" runat="server" /><br /><asp:CheckBoxList id="chk104" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl105" runat="server" /><br /><asp:CheckBoxList id="chk105" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl106" runat="server" /><br /><asp:CheckBoxList id="chk106" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl107" runat="server" /><br /><asp:CheckBoxList id="chk107" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week11" runat="server"><tr><td><asp:Label id="lbl111" runat="server" /><br /><asp:CheckBoxList id="chk111" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl112" runat="server" /><br /><asp:CheckBoxList id="chk112" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl113" runat="server" /><br /><asp:CheckBoxList id="chk113" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl114" runat="server" /><br /><asp:CheckBoxList id="chk114" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl115" runat="server" /><br /><asp:CheckBoxList id="chk115" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl116" runat="server" /><br /><asp:CheckBoxList id="chk116" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl117" runat="server" /><br /><asp:CheckBoxList id="chk117" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week12" runat="server"><tr><td><asp:Label id="lbl121" runat="server" /><br /><asp:CheckBoxList id="chk121" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl122" runat="server" /><br /><asp:CheckBoxList id="chk122" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl123" runat="server" /><br /><asp:CheckBoxList id="chk123" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl124" runat="server" /><br /><asp:CheckBoxList id="chk124" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl125" runat="server" /><br /><asp:CheckBoxList id="chk125" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl126" runat="server" /><br /><asp:CheckBoxList id="chk126" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl127" runat="server" /><br /><asp:CheckBoxList id="chk127" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week13" runat="server"><tr><td><asp:Label id="lbl131" runat="server" /><br /><asp:CheckBoxList id="chk131" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl132" runat="server" /><br /><asp:CheckBoxList id="chk132" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl133" runat="server" /><br /><asp:CheckBoxList id="chk133" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl134" runat="server" /><br /><asp:CheckBoxList id="chk134" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl135" runat="server" /><br /><asp:CheckBoxList id="chk135" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl136" runat="server" /><br /><asp:CheckBoxList id="chk136" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl137" runat="server" /><br /><asp:CheckBoxList id="chk137" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week14" runat="server"><tr><td><asp:Label id="lbl141" runat="server" /><br /><asp:CheckBoxList id="chk141" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl142" runat="server" /><br /><asp:CheckBoxList id="chk142" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl143" runat="server" /><br /><asp:CheckBoxList id="chk143" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl144" runat="server" /><br /><asp:CheckBoxList id="chk144" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl145" runat="server" /><br /><asp:CheckBoxList id="chk145" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl146" runat="server" /><br /><asp:CheckBoxList id="chk146" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl147" runat="server" /><br /><asp:CheckBoxList id="chk147" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week15" runat="server"><tr><td><asp:Label id="lbl151" runat="server" /><br /><asp:CheckBoxList id="chk151" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl152" runat="server" /><br /><asp:CheckBoxList id="chk152" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl153" runat="server" /><br /><asp:CheckBoxList id="chk153" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl154" runat="server" /><br /><asp:CheckBoxList id="chk154" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl155" runat="server" /><br /><asp:CheckBoxList id="chk155" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl156" runat="server" /><br /><asp:CheckBoxList id="chk156" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl157" runat="server" /><br /><asp:CheckBoxList id="chk157" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week16" runat="server"><tr><td><asp:Label id="lbl161" runat="server" /><br /><asp:CheckBoxList id="chk161" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl162" runat="server" /><br /><asp:CheckBoxList id="chk162" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl163" runat="server" /><br /><asp:CheckBoxList id="chk163" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl164" runat="server" /><br /><asp:CheckBoxList id="chk164" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl165" runat="server" /><br /><asp:CheckBoxList id="chk165" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl166" runat="server" /><br /><asp:CheckBoxList id="chk166" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl167" runat="server" /><br /><asp:CheckBoxList id="chk167" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week17" runat="server"><tr><td><asp:Label id="lbl171" runat="server" /><br /><asp:CheckBoxList id="chk171" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl172" runat="server" /><br /><asp:CheckBoxList id="chk172" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl173" runat="server" /><br /><asp:CheckBoxList id="chk173" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl174" runat="server" /><br /><asp:CheckBoxList id="chk174" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl175" runat="server" /><br /><asp:CheckBoxList id="chk175" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl176" runat="server" /><br /><asp:CheckBoxList id="chk176" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl177" runat="server" /><br /><asp:CheckBoxList id="chk177" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week18" runat="server"><tr><td><asp:Label id="lbl181" runat="server" /><br /><asp:CheckBoxList id="chk181" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl182" runat="server" /><br /><asp:CheckBoxList id="chk182" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl183" runat="server" /><br /><asp:CheckBoxList id="chk183" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl184" runat="server" /><br /><asp:CheckBoxList id="chk184" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl185" runat="server" /><br /><asp:CheckBoxList id="chk185" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl186" runat="server" /><br /><asp:CheckBoxList id="chk186" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl187" runat="server" /><br /><asp:CheckBoxList id="chk187" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week19" runat="server"><tr><td><asp:Label id="lbl191" runat="server" /><br /><asp:CheckBoxList id="chk191" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl192" runat="server" /><br /><asp:CheckBoxList id="chk192" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl193" runat="server" /><br /><asp:CheckBoxList id="chk193" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl194" runat="server" /><br /><asp:CheckBoxList id="chk194" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl195" runat="server" /><br /><asp:CheckBoxList id="chk195" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl196" runat="server" /><br /><asp:CheckBoxList id="chk196" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl197" runat="server" /><br /><asp:CheckBoxList id="chk197" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week20" runat="server"><tr><td><asp:Label id="lbl201" runat="server" /><br /><asp:CheckBoxList id="chk201" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl202" runat="server" /><br /><asp:CheckBoxList id="chk202" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl203" runat="server" /><br /><asp:CheckBoxList id="chk203" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl204" runat="server" /><br /><asp:CheckBoxList id="chk204" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl205" runat="server" /><br /><asp:CheckBoxList id="chk205" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl206" runat="server" /><br /><asp:CheckBoxList id="chk206" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl207" runat="server" /><br /><asp:CheckBoxList id="chk207" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week21" runat="server"><tr><td><asp:Label id="lbl211" runat="server" /><br /><asp:CheckBoxList id="chk211" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl212" runat="server" /><br /><asp:CheckBoxList id="chk212" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl213" runat="server" /><br /><asp:CheckBoxList id="chk213" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl214" runat="server" /><br /><asp:CheckBoxList id="chk214" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl215" runat="server" /><br /><asp:CheckBoxList id="chk215" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl216" runat="server" /><br /><asp:CheckBoxList id="chk216" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl217" runat="server" /><br /><asp:CheckBoxList id="chk217" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week22" runat="server"><tr><td><asp:Label id="lbl221" runat="server" /><br /><asp:CheckBoxList id="chk221" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl222" runat="server" /><br /><asp:CheckBoxList id="chk222" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl223" runat="server" /><br /><asp:CheckBoxList id="chk223" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl224" runat="server" /><br /><asp:CheckBoxList id="chk224" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl225" runat="server" /><br /><asp:CheckBoxList id="chk225" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl226" runat="server" /><br /><asp:CheckBoxList id="chk226" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl227" runat="server" /><br /><asp:CheckBoxList id="chk227" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week23" runat="server"><tr><td><asp:Label id="lbl231" runat="server" /><br /><asp:CheckBoxList id="chk231" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl232" runat="server" /><br /><asp:CheckBoxList id="chk232" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl233" runat="server" /><br /><asp:CheckBoxList id="chk233" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl234" runat="server" /><br /><asp:CheckBoxList id="chk234" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl235" runat="server" /><br /><asp:CheckBoxList id="chk235" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl236" runat="server" /><br /><asp:CheckBoxList id="chk236" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl237" runat="server" /><br /><asp:CheckBoxList id="chk237" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week24" runat="server"><tr><td><asp:Label id="lbl241" runat="server" /><br /><asp:CheckBoxList id="chk241" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl242" runat="server" /><br /><asp:CheckBoxList id="chk242" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl243" runat="server" /><br /><asp:CheckBoxList id="chk243" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl244" runat="server" /><br /><asp:CheckBoxList id="chk244" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl245" runat="server" /><br /><asp:CheckBoxList id="chk245" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl246" runat="server" /><br /><asp:CheckBoxList id="chk246" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl247" runat="server" /><br /><asp:CheckBoxList id="chk247" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week25" runat="server"><tr><td><asp:Label id="lbl251" runat="server" /><br /><asp:CheckBoxList id="chk251" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl252" runat="server" /><br /><asp:CheckBoxList id="chk252" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl253" runat="server" /><br /><asp:CheckBoxList id="chk253" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl254" runat="server" /><br /><asp:CheckBoxList id="chk254" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl255" runat="server" /><br /><asp:CheckBoxList id="chk255" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl256" runat="server" /><br /><asp:CheckBoxList id="chk256" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl257" runat="server" /><br /><asp:CheckBoxList id="chk257" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="week26" runat="server"><tr><td><asp:Label id="lbl261" runat="server" /><br /><asp:CheckBoxList id="chk261" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl262" runat="server" /><br /><asp:CheckBoxList id="chk262" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl263" runat="server" /><br /><asp:CheckBoxList id="chk263" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl264" runat="server" /><br /><asp:CheckBoxList id="chk264" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl265" runat="server" /><br /><asp:CheckBoxList id="chk265" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl266" runat="server" /><br /><asp:CheckBoxList id="chk266" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="lbl267" runat="server" /><br /><asp:CheckBoxList id="chk267" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
</form>
</body></html>
