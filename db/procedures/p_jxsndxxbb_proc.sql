-- 进修生年度信息报表(Publication/jxsInfoBb): 院系 like @yxsh、入学年度为 @nd 的进修生
create procedure p_jxsndxxbb_proc
	@yxsh nvarchar(10),
	@nd nvarchar(10)
as
select xsmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from jxs_zyxx where zydm=a.zydm),bjmc=(select bjmc from jxs_bjxx where bjbh=a.bjbh),
	a.xh,a.xm,a.xb,convert(varchar(10),a.rxrq,120) rxrq,a.gzdw,a.jyzsh
from xj_jxsjbxx a
where a.yxsh like @yxsh and convert(varchar(4),a.rxrq,120)=@nd
order by a.yxsh,a.zydm,a.xh
