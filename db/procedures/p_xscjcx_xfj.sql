-- 学生学分绩(成绩单页, 学校 10107): 学号 @xh 的(类别 @lb 不影响结果)
-- 1) 学位课成绩 2) 非学位课成绩 3) 一行: 学位课学分绩 xwkxfj、总学分绩 zxfj(成绩按学分加权的平均)
create procedure p_xscjcx_xfj
	@xh varchar(20),
	@lb varchar(10) = null
as
select a.kcbh,b.kcmc,a.kcxf,a.xxxq,a.cj
from py_cj a left join py_kc b on a.kcbh=b.kcbh
where a.xh=@xh and a.xwk='1'
order by a.xxxq,a.kcbh
select a.kcbh,b.kcmc,a.kcxf,a.xxxq,a.cj
from py_cj a left join py_kc b on a.kcbh=b.kcbh
where a.xh=@xh and isnull(a.xwk,'0')<>'1'
order by a.xxxq,a.kcbh
select xwkxfj=(select convert(decimal(5,1),sum(cj*kcxf)/sum(kcxf)) from py_cj where xh=@xh and xwk='1' and kcxf>0),
	zxfj=(select convert(decimal(5,1),sum(cj*kcxf)/sum(kcxf)) from py_cj where xh=@xh and kcxf>0)
