-- 学位论文盲审情况统计表(Graduation/BlindReviewStatsPage): 年度 @nd 的送审论文(db_xswsjlb), 院系 like @yxsh、年级 like @nj、
-- 学生分类 @xsfl 的学生, 按院系计送审人数、论文数、已返回(wcbj '1')、同意答辩(sftydb '1')、不同意(sftydb '0')、再次送审(sfzcss '1'), 末行合计
create procedure p_xwlwmsqktjb_proc
	@nd varchar(10),
	@yxsh varchar(10),
	@nj varchar(10),
	@xsfl varchar(10)
as
select yxmc,yxsh,ssrs,sslws,fhs,tyds,btyds,zcsss from (
	select px=0,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),yxsh=b.yxsh,ssrs=count(distinct a.xh),sslws=count(*),
		fhs=sum(case when a.wcbj='1' then 1 else 0 end),tyds=sum(case when a.sftydb='1' then 1 else 0 end),
		btyds=sum(case when a.sftydb='0' then 1 else 0 end),zcsss=sum(case when a.sfzcss='1' then 1 else 0 end)
	from db_xswsjlb a join xj b on a.xh=b.xh
	where a.nd=@nd and b.yxsh like @yxsh and b.nj like @nj and b.xsfl=@xsfl
	group by b.yxsh
	union all
	select 1,'合计','',count(distinct a.xh),count(*),
		isnull(sum(case when a.wcbj='1' then 1 else 0 end),0),isnull(sum(case when a.sftydb='1' then 1 else 0 end),0),
		isnull(sum(case when a.sftydb='0' then 1 else 0 end),0),isnull(sum(case when a.sfzcss='1' then 1 else 0 end),0)
	from db_xswsjlb a join xj b on a.xh=b.xh
	where a.nd=@nd and b.yxsh like @yxsh and b.nj like @nj and b.xsfl=@xsfl) t
order by px,yxsh
