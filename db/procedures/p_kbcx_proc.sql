-- 课表查询(Scheduling/CourseQueryByMajor 及 kbcx_* 课表页): 学期 @xq 中按 @lx 所选的班级的上课时间, 每一节次(py_kcjc)一行或多行,
-- 列按位置取用: id 节次, mc 节次名, sortid, sjbz 上午/下午/晚上, sjbzcount, id1, type 星期(DATEPART weekday), kc 班级、教室、教师、上课时间。
-- @lx: 'zy' 专业 @kblx 的学生所选的班级('%' 不限), 'yx' 院系 @kblx 开的班级(like, '%' 不限), 'js' 教室 @kblx, 'ls' 主讲教师 @kblx
create procedure p_kbcx_proc
	@xq varchar(10),
	@kblx varchar(20),
	@lx varchar(10)
as
select a.id,a.mc,a.sortid,case when a.sjbz='1' then '上午' when a.sjbz='2' then '下午' else '晚上' end sjbz,
	sjbzcount=(select count(*) from py_kcjc where sjbz=a.sjbz),
	isnull(b.id1,0) id1,isnull(b.type,'2') type,isnull(b.kc,'') kc
from py_kcjc a
left join (
	select distinct c.id id1,DATEPART(weekday,s.rq) type,
		k.bjmc+'<br>('+isnull(d.dz,'')+')'+'('+isnull(e.jsxm,'')+')'+replace(substring(isnull(k.sksj,''),1,9),'星','')+'<br>' kc
	from py_kcjc c
	join py_kkbj_sj s on c.id=s.jcid
	join py_kkbj k on k.id=s.bjid
	left join py_jsjbxx d on k.jsbh=d.jslbh
	left join py_rkjs e on k.zjjsbh=e.jsbh
	where k.termcode=@xq
		and ((@lx='zy' and (@kblx='%' or k.id in (select bjid from py_kkbj_xkjg where xh in (select xh from xj where zydm=@kblx))))
			or (@lx='yx' and k.yx like @kblx)
			or (@lx='js' and k.jsbh=@kblx)
			or (@lx='ls' and k.zjjsbh=@kblx))
) b on a.id=b.id1
order by type,a.sortid
