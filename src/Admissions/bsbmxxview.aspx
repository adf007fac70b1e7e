<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.bsbmxxview" %>
<html><head><title>博士学位研究生登记表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<table>
<tr><td>报名号</td><td><asp:Label id="lblsqbh" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:Label id="lblxb" runat="server" /></td></tr>
<tr><td>民族</td><td><asp:Label id="lblmz" runat="server" /></td></tr>
<tr><td>姓名拼音</td><td><asp:Label id="lblxmpy" runat="server" /></td></tr>
<tr><td>婚否</td><td><asp:Label id="lblhf" runat="server" /></td></tr>
<tr><td>考生来源</td><td><asp:Label id="lblksly" runat="server" /></td></tr>
<tr><td>证件类型</td><td><asp:Label id="lblzjlx" runat="server" /></td></tr>
<tr><td>证件号码</td><td><asp:Label id="lblzjhm" runat="server" /></td></tr>
<tr><td>出生日期</td><td><asp:Label id="lblcsrq" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:Label id="lblzzmm" runat="server" /></td></tr>
<tr><td>现役军人</td><td><asp:Label id="lblxyjr" runat="server" /></td></tr>
<tr><td>出生地</td><td><asp:Label id="lblcsd" runat="server" /></td></tr>
<tr><td>籍贯</td><td><asp:Label id="lbljgd" runat="server" /></td></tr>
<tr><td>户口所在地</td><td><asp:Label id="lblhkszd" runat="server" /></td></tr>
<tr><td>档案所在地</td><td><asp:Label id="lbldsszd" runat="server" /></td></tr>
<tr><td>档案所在单位</td><td><asp:Label id="lbldaszdw" runat="server" /></td></tr>
<tr><td>档案所在单位地址</td><td><asp:Label id="lbldaszdwdz" runat="server" /></td></tr>
<tr><td>档案所在单位邮编</td><td><asp:Label id="lbldaszdwyzbm" runat="server" /></td></tr>
<tr><td>获学士学位单位</td><td><asp:Label id="lblhxsxwdw" runat="server" /></td></tr>
<tr><td>学士学位专业</td><td><asp:Label id="lblhxsxwzy" runat="server" /></td></tr>
<tr><td>获学士学位年月</td><td><asp:Label id="lblhswny" runat="server" /></td></tr>
<tr><td>学士学位证书编号</td><td><asp:Label id="lblhxsxwzsbh" runat="server" /></td></tr>
<tr><td>本科毕业单位</td><td><asp:Label id="lblbkbydw" runat="server" /></td></tr>
<tr><td>本科毕业专业</td><td><asp:Label id="lblbkbyzy" runat="server" /></td></tr>
<tr><td>本科毕业年月</td><td><asp:Label id="lblbkbyny" runat="server" /></td></tr>
<tr><td>本科毕业证书编号</td><td><asp:Label id="lblbkbyzsbh" runat="server" /></td></tr>
<tr><td>本科学习形式</td><td><asp:Label id="lblhbkxlxs" runat="server" /></td></tr>
<tr><td>获硕士学位单位</td><td><asp:Label id="lblhssxwdw" runat="server" /></td></tr>
<tr><td>硕士学位专业</td><td><asp:Label id="lblhssxwzy" runat="server" /></td></tr>
<tr><td>获硕士学位年月</td><td><asp:Label id="lblhssxwny" runat="server" /></td></tr>
<tr><td>硕士学位证书编号</td><td><asp:Label id="lblhssxwzsbh" runat="server" /></td></tr>
<tr><td>硕士毕业单位</td><td><asp:Label id="lblssbydw" runat="server" /></td></tr>
<tr><td>硕士毕业专业</td><td><asp:Label id="lblssbyzy" runat="server" /></td></tr>
<tr><td>硕士毕业年月</td><td><asp:Label id="lblssbyny" runat="server" /></td></tr>
<tr><td>硕士毕业证书编号</td><td><asp:Label id="lblssbyzsbh" runat="server" /></td></tr>
<tr><td>最后学位</td><td><asp:Label id="lblzhxwm" runat="server" /></td></tr>
<tr><td>最后学历</td><td><asp:Label id="lblzhxl" runat="server" /></td></tr>
<tr><td>在校生注册学号</td><td><asp:Label id="lblzxszcxh" runat="server" /></td></tr>
<tr><td>报考单位</td><td><asp:Label id="lbldwmc" runat="server" /></td></tr>
<tr><td>报考院系</td><td><asp:Label id="lblbkyx" runat="server" /></td></tr>
<tr><td>报考专业代码</td><td><asp:Label id="lblbkzym" runat="server" /></td></tr>
<tr><td>报考专业</td><td><asp:Label id="lblbkzy" runat="server" /></td></tr>
<tr><td>报考博导</td><td><asp:Label id="lblbkbsxm" runat="server" /></td></tr>
<tr><td>研究方向</td><td><asp:Label id="lblyjfx" runat="server" /></td></tr>
<tr><td>考试方式</td><td><asp:Label id="lblksfs" runat="server" /></td></tr>
<tr><td>报考类别</td><td><asp:Label id="lblbklb" runat="server" /></td></tr>
<tr><td>专项计划</td><td><asp:Label id="lblzxjh" runat="server" /></td></tr>
<tr><td>定向委培单位</td><td><asp:Label id="lbldxwpdw" runat="server" /></td></tr>
<tr><td>外国语代码</td><td><asp:Label id="lblwgym" runat="server" /></td></tr>
<tr><td>外国语</td><td><asp:Label id="lblwgymc" runat="server" /></td></tr>
<tr><td>业务课一代码</td><td><asp:Label id="lblywk1m" runat="server" /></td></tr>
<tr><td>业务课一</td><td><asp:Label id="lblywk1mc" runat="server" /></td></tr>
<tr><td>业务课二代码</td><td><asp:Label id="lblywk2m" runat="server" /></td></tr>
<tr><td>业务课二</td><td><asp:Label id="lblywk2mc" runat="server" /></td></tr>
<tr><td>通讯地址</td><td><asp:Label id="lblkstxdz" runat="server" /></td></tr>
<tr><td>邮政编码</td><td><asp:Label id="lblkstxdzyzbm" runat="server" /></td></tr>
<tr><td>固定电话</td><td><asp:Label id="lblgddh" runat="server" /></td></tr>
<tr><td>移动电话</td><td><asp:Label id="lblyddh" runat="server" /></td></tr>
<tr><td>电子信箱</td><td><asp:Label id="lblksdzyx" runat="server" /></td></tr>
</table>
<h4>学习与工作经历</h4>
<table>
<tr><th>起止年月</th><th>学习或工作单位</th><th>任何职务</th></tr>
<tr><td><asp:Label id="lblny0" runat="server" /></td><td><asp:Label id="lblzhdw0" runat="server" /></td><td><asp:Label id="lblrhzw0" runat="server" /></td></tr>
<tr><td><asp:Label id="lblny1" runat="server" /></td><td><asp:Label id="lblzhdw1" runat="server" /></td><td><asp:Label id="lblrhzw1" runat="server" /></td></tr>
<tr><td><asp:Label id="lblny2" runat="server" /></td><td><asp:Label id="lblzhdw2" runat="server" /></td><td><asp:Label id="lblrhzw2" runat="server" /></td></tr>
<tr><td><asp:Label id="lblny3" runat="server" /></td><td><asp:Label id="lblzhdw3" runat="server" /></td><td><asp:Label id="lblrhzw3" runat="server" /></td></tr>
<tr><td><asp:Label id="lblny4" runat="server" /></td><td><asp:Label id="lblzhdw4" runat="server" /></td><td><asp:Label id="lblrhzw4" runat="server" /></td></tr>
</table>
<h4>奖励或处分</h4>
<table>
<tr><th>时间</th><th>单位</th><th>奖励或处分</th></tr>
<tr><td><asp:Label id="lbljlcfsj0" runat="server" /></td><td><asp:Label id="lbljlcfdw0" runat="server" /></td><td><asp:Label id="lbljlcf0" runat="server" /></td></tr>
<tr><td><asp:Label id="lbljlcfsj1" runat="server" /></td><td><asp:Label id="lbljlcfdw1" runat="server" /></td><td><asp:Label id="lbljlcf1" runat="server" /></td></tr>
<tr><td><asp:Label id="lbljlcfsj2" runat="server" /></td><td><asp:Label id="lbljlcfdw2" runat="server" /></td><td><asp:Label id="lbljlcf2" runat="server" /></td></tr>
<tr><td><asp:Label id="lbljlcfsj3" runat="server" /></td><td><asp:Label id="lbljlcfdw3" runat="server" /></td><td><asp:Label id="lbljlcf3" runat="server" /></td></tr>
<tr><td><asp:Label id="lbljlcfsj4" runat="server" /></td><td><asp:Label id="lbljlcfdw4" runat="server" /></td><td><asp:Label id="lbljlcf4" runat="server" /></td></tr>
</table>
<h4>家庭主要成员</h4>
<table>
<tr><th>姓名</th><th>与本人关系</th><th>工作单位</th><th>联系电话</th></tr>
<tr><td><asp:Label id="lblxm0" runat="server" /></td><td><asp:Label id="lblybrgx0" runat="server" /></td><td><asp:Label id="lblgzdw0" runat="server" /></td><td><asp:Label id="lbllxdh0" runat="server" /></td></tr>
<tr><td><asp:Label id="lblxm1" runat="server" /></td><td><asp:Label id="lblybrgx1" runat="server" /></td><td><asp:Label id="lblgzdw1" runat="server" /></td><td><asp:Label id="lbllxdh1" runat="server" /></td></tr>
<tr><td><asp:Label id="lblxm2" runat="server" /></td><td><asp:Label id="lblybrgx2" runat="server" /></td><td><asp:Label id="lblgzdw2" runat="server" /></td><td><asp:Label id="lbllxdh2" runat="server" /></td></tr>
<tr><td><asp:Label id="lblxm3" runat="server" /></td><td><asp:Label id="lblybrgx3" runat="server" /></td><td><asp:Label id="lblgzdw3" runat="server" /></td><td><asp:Label id="lbllxdh3" runat="server" /></td></tr>
<tr><td><asp:Label id="lblxm4" runat="server" /></td><td><asp:Label id="lblybrgx4" runat="server" /></td><td><asp:Label id="lblgzdw4" runat="server" /></td><td><asp:Label id="lbllxdh4" runat="server" /></td></tr>
</table>
<h4>发表论文著作</h4>
<table>
<tr><th>刊物或出版社</th><th>论文著作名称</th></tr>
<tr><td><asp:Label id="lblkw0" runat="server" /></td><td><asp:Label id="lbllwzzmc0" runat="server" /></td></tr>
<tr><td><asp:Label id="lblkw1" runat="server" /></td><td><asp:Label id="lbllwzzmc1" runat="server" /></td></tr>
<tr><td><asp:Label id="lblkw2" runat="server" /></td><td><asp:Label id="lbllwzzmc2" runat="server" /></td></tr>
<tr><td><asp:Label id="lblkw3" runat="server" /></td><td><asp:Label id="lbllwzzmc3" runat="server" /></td></tr>
<tr><td><asp:Label id="lblkw4" runat="server" /></td><td><asp:Label id="lbllwzzmc4" runat="server" /></td></tr>
</table>
</form>
</body></html>
