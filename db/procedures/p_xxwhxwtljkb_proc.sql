-- 校学位评定委员会讨论学位简况表(Degree/fwhtlxwjkhzb): 分委员会讨论过的 @nd 年度 @pc 批次学生(xw_fwhxx), 学位类型 like @xwlx ('%' 为全部); @whstr 为选中学号 '(xh1,xh2,...)', 不给时为全部
create procedure p_xxwhxwtljkb_proc
	@nd varchar(10),
	@pc varchar(20),
	@xwlx varchar(10),
	@whstr varchar(8000) = null
as
select a.xh,a.xm,a.xwlx,a.zymc,a.dsxm,a.lwtm,a.lwdbcj,a.cxrs,a.tyrs,a.xwsyyf,
	xwhmc=(select xwhmc from xk_xwh where xwhbh=a.xwhdm)
from xw_fwhxx a
where a.synd=@nd and a.pc=@pc and isnull(a.xwlxm,'') like @xwlx
	and (@whstr is null or charindex(','+a.xh+',',','+substring(@whstr,2,len(@whstr)-2)+',')>0)
order by a.xh
