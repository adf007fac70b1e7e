-- 学位课平均绩点(pjjdcx, zqsxsh_shgc): 年级 @nj、院系 @yxsh、专业 @zydm、学生类别 @xslb、学号 @xh(均按 like, '%' 为全部)的学生及其
-- 学位课(py_cj.xwk='1')按学分加权的平均绩点, 每门绩点 = 及格时 (成绩-50)/10, 不及格为 0
create procedure proc_xwkpjjdcx
	@nj nvarchar(10),
	@yxsh nvarchar(10),
	@zydm nvarchar(20),
	@xslb nvarchar(10),
	@xh nvarchar(20)
as
select x.xh,x.xm,yxmc=(select xsmc from py_xs where xsbh=x.yxsh),zymc=(select mc from py_zy where zydm=x.zydm),
	jd=(select convert(decimal(5,2),sum(kcxf*case when cj>=60 then (cj-50)/10.0 else 0 end)/sum(kcxf)) from py_cj where xh=x.xh and xwk='1' and kcxf>0)
from xj x
where isnull(x.nj,'') like @nj and isnull(x.yxsh,'') like @yxsh and isnull(x.zydm,'') like @zydm and isnull(x.xslb,'') like @xslb and x.xh like @xh
order by x.xh
