-- 培养方案的最低学分(Scheduling/pyfa_editkc): 方案(学生分类 @xsfl, 专业 @zydm, 年度 @nd, 院系 @yxsh)中不分组课程的学分, 加上每组至少选的门数(zunum1)乘组内最少的学分
create procedure p_pyfa_minxf
	@xsfl nvarchar(10),
	@zydm nvarchar(20),
	@nd nvarchar(10),
	@yxsh nvarchar(10)
as
select isnull((select sum(kcxf) from py_pyfa where xsfl=@xsfl and zydm=@zydm and nd=@nd and yxsh=@yxsh and isnull(zu,'')=''),0)
	+isnull((select sum(m) from (select m=min(kcxf)*max(zunum1) from py_pyfa where xsfl=@xsfl and zydm=@zydm and nd=@nd and yxsh=@yxsh and isnull(zu,'')<>'' group by zu) t),0)
GO
