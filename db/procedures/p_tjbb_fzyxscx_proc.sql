-- 研究生分专业学生数(TjBbInfo/GraduateMajorStudentCountPage): @nd 年级的在校学生(status '1'), 学生分类首位为 @xsfl, 按院系、专业计人数
create procedure p_tjbb_fzyxscx_proc
	@nd varchar(10),
	@xsfl varchar(10)
as
select yxmc=(select xsmc from py_xs where xsbh=a.yxsh), zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm), count(*) rs
from xj a
where a.nj=@nd and left(a.xsfl,1)=@xsfl and a.status='1'
group by a.yxsh, left(a.xsfl,1), a.zydm
order by a.yxsh, a.zydm
