-- 学位英语免修学分生成(Scheduling/englishCreditGen): 年级 @nj 英语免修名单(py_xsyymxmd)的学生得免修课程(syspara.yymxkcbh)的成绩行,
-- 学分取自 py_kc, 备注 '免修'; 先删这些学生该课程的旧成绩
create procedure p_xwyymxxfsc_proc
	@nj varchar(10)
as
declare @kcbh varchar(20)
select @kcbh = yymxkcbh from syspara
delete from py_cj where kcbh = @kcbh and xh in (select m.xh from py_xsyymxmd m join xj x on m.xh = x.xh where x.nj = @nj)
insert into py_cj (xh, kcbh, kcxf, bz)
select m.xh, @kcbh, (select kcxf from py_kc where kcbh = @kcbh), N'免修'
from py_xsyymxmd m join xj x on m.xh = x.xh
where x.nj = @nj
GO
