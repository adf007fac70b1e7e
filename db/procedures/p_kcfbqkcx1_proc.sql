-- 课程分班情况查询(Scheduling/py_ggkfb1, 院系代码 999 的公共课): 学期 @termcode 中课程 @kcbh 的各开课班, 教师、上课时间、教室、容纳人数与选课人数
create procedure p_kcfbqkcx1_proc
	@termcode nvarchar(10),
	@kcbh nvarchar(20)
as
select k.id,k.bjmc,k.kcbh,k.kcmc,zjjsmc=(select jsxm from py_rkjs where jsbh=k.zjjsbh),k.sksj,
	jsdz=(select dz from py_jsjbxx where jslbh=k.jsbh),k.rnrs,
	xkrs=(select count(*) from py_kkbj_xkjg where bjid=k.id)
from py_kkbj k
where k.termcode=@termcode and k.kcbh=@kcbh
order by k.bjmc
GO
