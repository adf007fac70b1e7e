-- 硕博连读生: 硕士学号 @ssxh 的成绩转入博士学号 @bsxh(博士学号已有的课程不再转入)
create procedure p_sbldssdrbs_proc
	@ssxh varchar(20),
	@bsxh varchar(20)
as
insert into py_cj (xh, termcode, xxxq, kcbh, bjid, cj, pscj, qmcj, gghcj, kcxf, xwk, kslx, xwbj, cjsx, xklx, bz)
select @bsxh, termcode, xxxq, kcbh, bjid, cj, pscj, qmcj, gghcj, kcxf, xwk, kslx, xwbj, cjsx, xklx, bz from py_cj
where xh=@ssxh and kcbh not in (select kcbh from py_cj where xh=@bsxh)
