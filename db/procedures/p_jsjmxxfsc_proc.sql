-- 计算机免修学分生成(Scheduling/jsjCreditGen): 年级 @nj 计算机免修名单(py_jsjmxmd)的学生得其免修课程的成绩行,
-- 学分取自 py_kc, 备注 '免修'; 先删这些学生该课程的旧成绩
create procedure p_jsjmxxfsc_proc
	@nj varchar(10)
as
delete from py_cj where exists (select * from py_jsjmxmd m join xj x on m.xh = x.xh where x.nj = @nj and m.xh = py_cj.xh and m.kcbh = py_cj.kcbh)
insert into py_cj (xh, kcbh, kcxf, bz)
select m.xh, m.kcbh, k.kcxf, N'免修'
from py_jsjmxmd m join xj x on m.xh = x.xh left join py_kc k on k.kcbh = m.kcbh
where x.nj = @nj
GO
