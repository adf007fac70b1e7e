-- 在职人员攻读博士,硕士学位分科学学生数(TjBbInfo/InServiceDegreeStats): @nd 年级的在校专业学位研究生(学生分类首位 '2')按专业学位专业计人数
create procedure p_tjbb_zyxwsfxktj_proc
	@nd varchar(10)
as
select zymc=(select xwzymc from xk_sbxwzy where xwzydm=a.zydm), count(*) rs
from xj a
where a.nj=@nd and left(a.xsfl,1)='2' and a.status='1'
group by a.zydm
order by a.zydm
