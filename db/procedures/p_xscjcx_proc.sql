-- 学生成绩明细(xls_cjcx_mx, zyxws_cjcx_mx, 成绩修改与成绩单页, ssscjdprint1_zgyk): 学号 @xh 的(成绩单页另传类别 @lb, 不影响结果)
-- 1) 学位课成绩 2) 非学位课成绩(课程名、学分、学时、修读学期、成绩(等级课取 cjlrfs 的等级名)、成绩属性(考试类型))
-- 3) 学分一行: 应修总学分(专业 py_zy.zxf), 已修(cj>=60)学位课/非学位课/总学分, 教学实践、社会实践、学术报告、文献阅读报告成绩(py_sjhjxshdxf), 规格化成绩平均分, 学位课平均成绩(xwkpjcj); 4)~6) 课程类别 1、2、3 的课程成绩
create procedure p_xscjcx_proc
	@xh varchar(20),
	@lb varchar(10) = null
as
select a.kcbh,b.kcmc,a.kcxf,xs=b.kczxs,a.xxxq,
	cj=case when b.sj='1' then (select mc from cjlrfs where lrcj=a.cj) else convert(varchar,convert(int,round(a.cj,0))) end,
	cjsx=case a.kslx when '1' then '正常' when '2' then '旷考' when '3' then '免考' when '4' then '作弊' when '5' then '重修' when '6' then '缓考' when '7' then '补考' end
from py_cj a left join py_kc b on a.kcbh=b.kcbh
where a.xh=@xh and a.xwk='1'
order by a.xxxq,a.kcbh
select a.kcbh,b.kcmc,a.kcxf,xs=b.kczxs,a.xxxq,
	cj=case when b.sj='1' then (select mc from cjlrfs where lrcj=a.cj) else convert(varchar,convert(int,round(a.cj,0))) end,
	cjsx=case a.kslx when '1' then '正常' when '2' then '旷考' when '3' then '免考' when '4' then '作弊' when '5' then '重修' when '6' then '缓考' when '7' then '补考' end
from py_cj a left join py_kc b on a.kcbh=b.kcbh
where a.xh=@xh and isnull(a.xwk,'0')<>'1'
order by a.xxxq,a.kcbh
select zxf=(select zxf from py_zy where zydm=(select zydm from xj where xh=@xh)),
	yxxwxf=isnull((select sum(kcxf) from py_cj where xh=@xh and xwk='1' and cj>=60),0),
	yxfxwxf=isnull((select sum(kcxf) from py_cj where xh=@xh and isnull(xwk,'0')<>'1' and cj>=60),0),
	yxzxf=isnull((select sum(kcxf) from py_cj where xh=@xh and cj>=60),0),
	jxsjcj=(select jxsjcj from py_sjhjxshdxf where xh=@xh),
	sjkcj=(select shsjcj from py_sjhjxshdxf where xh=@xh),
	xsbgcj=(select xsbgcj from py_sjhjxshdxf where xh=@xh),
	wxydbgcj=(select wxydbgcj from py_sjhjxshdxf where xh=@xh),
	gghpjcj=(select convert(decimal(5,1),avg(gghcj)) from py_cj where xh=@xh and gghcj is not null),
	xwkpjcj=(select convert(decimal(5,1),avg(cj)) from py_cj where xh=@xh and xwk='1')
-- 4)~6) 课程类别(py_kc.kclbm) 1、2、3 的课程成绩(博士成绩单分三栏)
select a.kcbh,b.kcmc,a.kcxf,xs=b.kczxs,a.xxxq,
	cj=case when b.sj='1' then (select mc from cjlrfs where lrcj=a.cj) else convert(varchar,convert(int,round(a.cj,0))) end,
	cjsx=(select cjsx from dm_cjsx where cjsxm=a.kslx)
from py_cj a join py_kc b on a.kcbh=b.kcbh
where a.xh=@xh and b.kclbm='1'
order by a.xxxq,a.kcbh
select a.kcbh,b.kcmc,a.kcxf,xs=b.kczxs,a.xxxq,
	cj=case when b.sj='1' then (select mc from cjlrfs where lrcj=a.cj) else convert(varchar,convert(int,round(a.cj,0))) end,
	cjsx=(select cjsx from dm_cjsx where cjsxm=a.kslx)
from py_cj a join py_kc b on a.kcbh=b.kcbh
where a.xh=@xh and b.kclbm='2'
order by a.xxxq,a.kcbh
select a.kcbh,b.kcmc,a.kcxf,xs=b.kczxs,a.xxxq,
	cj=case when b.sj='1' then (select mc from cjlrfs where lrcj=a.cj) else convert(varchar,convert(int,round(a.cj,0))) end,
	cjsx=(select cjsx from dm_cjsx where cjsxm=a.kslx)
from py_cj a join py_kc b on a.kcbh=b.kcbh
where a.xh=@xh and b.kclbm='3'
order by a.xxxq,a.kcbh
