-- 不及格学生名单(Grades/FailingStudentsPage 学术学位, zyxws_bjgxsmd 专业学位): 学生类别 @xslb、年级 @nj、院系 like @yx、课程 like @kcbh 的在校学生
-- 低于课程及格成绩(学位课 xwkjgcj, 非学位课 fxwkjgcj)的成绩; @bkbj '0' 时不列后来已补考及格的课程, '1' 时全列
create procedure P_cj_bjgxsmx
	@xslb varchar(10),
	@nj varchar(10),
	@yx varchar(10) = '%',
	@kcbh varchar(20) = '%',
	@bkbj varchar(1) = '0'
as
select a.xh,c.xm,yxmc=(select xsmc from py_xs where xsbh=c.yxsh),zymc=(select mc from py_zy where zydm=c.zydm),
	a.kcbh,b.kcmc,a.kcxf,a.cj,termname=(select termName from py_tabterm where termCode=a.termcode)
from py_cj a left join py_kc b on a.kcbh=b.kcbh left join xj c on a.xh=c.xh
where a.cj < case when a.xwk='1' then isnull(b.xwkjgcj,0) else isnull(b.fxwkjgcj,0) end
	and c.status='1' and c.xslb=@xslb and c.nj=@nj and c.yxsh like @yx and a.kcbh like @kcbh
	and (@bkbj='1' or not exists (select * from py_cj p where p.xh=a.xh and p.kcbh=a.kcbh
		and p.cj >= case when p.xwk='1' then isnull(b.xwkjgcj,0) else isnull(b.fxwkjgcj,0) end))
order by a.xh,a.kcbh
