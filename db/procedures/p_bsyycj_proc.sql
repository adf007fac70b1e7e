-- 博士英语成绩计算(Grades/bsyycjjs, 页面在一个事务中调用): 年级 @nj 的博士生(xj.xsfl 第二位 '1')
-- 按 py_bsyyxk 以代替课程(sbhkcbh)修读博士英语课程(bsyykcbh, 如 B00002): 免修生(py_xsyymxmd)取 sfmx='1' 的代替课程, 其余取 sfmx='0';
-- 学生培养计划(py_pyjh)中所选代替课程的标记(bj)依次连成的串须等于一种选课方法(xkfa1, xkfa2, xkfa3), 且每门都已有成绩(py_cj),
-- 博士英语成绩 = 各代替课程成绩(取最高)按计划学分加权的平均分(学分全空时取平均), 写入 py_cj 的博士英语课程一行
-- (学分取 py_kc, 学位课, 正常考试, 学期取代替课程的最后学期), 覆盖原有的一行; 成绩查询(p_xscjcx_proc)的学位课成绩从此读出。
-- 该年级没有博士生选代替课程时报错, 页面回滚并提示计算失败
create procedure p_bsyycj_proc
	@nj varchar(10)
as
declare @xh varchar(20), @kc varchar(20), @sfmx char(1), @fa varchar(200)
select distinct x.xh,b.bsyykcbh kc,sfmx=case when exists(select * from py_xsyymxmd where xh=x.xh) then '1' else '0' end
into #xs
from xj x, py_pyjh p, py_bsyyxk b
where x.nj=@nj and substring(x.xsfl,2,1)='1' and p.xh=x.xh and p.kcbh=b.sbhkcbh
if not exists(select * from #xs)
begin
	raiserror('该年级没有选博士英语代替课程的博士生', 16, 1)
	return
end
declare c_xs cursor for select xh,kc,sfmx from #xs
open c_xs
fetch next from c_xs into @xh,@kc,@sfmx
while @@fetch_status=0
begin
	set @fa=''
	select @fa=@fa+isnull(b.bj,'') from py_pyjh p, py_bsyyxk b
	where p.xh=@xh and p.kcbh=b.sbhkcbh and b.bsyykcbh=@kc and b.sfmx=@sfmx
	order by b.bj
	if exists(select * from py_bsyyxk where bsyykcbh=@kc and sfmx=@sfmx and (xkfa1=@fa or xkfa2=@fa or xkfa3=@fa))
		and not exists(select * from py_pyjh p, py_bsyyxk b where p.xh=@xh and p.kcbh=b.sbhkcbh and b.bsyykcbh=@kc and b.sfmx=@sfmx
			and not exists(select * from py_cj where xh=@xh and kcbh=p.kcbh and cj is not null))
	begin
		select p.kcbh,p.kcxf,cj=(select max(cj) from py_cj where xh=@xh and kcbh=p.kcbh),
			termcode=(select max(termcode) from py_cj where xh=@xh and kcbh=p.kcbh),
			xxxq=(select max(xxxq) from py_cj where xh=@xh and kcbh=p.kcbh)
		into #kc
		from py_pyjh p, py_bsyyxk b
		where p.xh=@xh and p.kcbh=b.sbhkcbh and b.bsyykcbh=@kc and b.sfmx=@sfmx
		delete from py_cj where xh=@xh and kcbh=@kc
		insert into py_cj (xh,termcode,xxxq,kcbh,cj,kcxf,xwk,kslx,xklx)
		select @xh,max(termcode),max(xxxq),@kc,round(isnull(sum(cj*kcxf)/nullif(sum(kcxf),0),avg(cj)),1),
			(select kcxf from py_kc where kcbh=@kc),'1','1','1'
		from #kc
		drop table #kc
	end
	fetch next from c_xs into @xh,@kc,@sfmx
end
close c_xs
deallocate c_xs
drop table #xs
GO
