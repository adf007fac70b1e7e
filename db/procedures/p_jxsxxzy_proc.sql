-- 进修生信息转入(StudentRecords/VisitingStudentPage): 进修生记录 @oldxh 的成绩(@zynr '0' 或 '1')与个人培养计划(@zynr '0' 或 '2')
-- 转入同一人的在校生记录 @newxh, 在校生记录已有的课程不转
create procedure p_jxsxxzy_proc
	@oldxh varchar(20),
	@newxh varchar(20),
	@zynr varchar(10)
as
if @zynr = '0' or @zynr = '1'
	update py_cj set xh = @newxh where xh = @oldxh and kcbh not in (select kcbh from py_cj where xh = @newxh)
if @zynr = '0' or @zynr = '2'
	update py_pyjh set xh = @newxh where xh = @oldxh and kcbh not in (select kcbh from py_pyjh where xh = @newxh)
GO
