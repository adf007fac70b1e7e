-- 恢复入学并改学号(StudentRecords/student_yjydAction): 学生 @xh 的学籍复制为新学号 @newxh, 年级 @nj, 入学时间 @rxsj, 在籍
create procedure p_xjyd_hfrx
	@xh nvarchar(20),
	@newxh nvarchar(20),
	@nj nvarchar(10),
	@rxsj nvarchar(20)
as
select * into #hfrx from xj where xh=@xh
update #hfrx set xh=@newxh, nj=@nj, rxrq=@rxsj, status='1'
insert into xj select * from #hfrx
drop table #hfrx
