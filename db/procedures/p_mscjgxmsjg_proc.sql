-- 盲审成绩更新盲审结果(Graduation/ThesisScorePage): 学生 @xh 的送审论文有未完成的(再次送审)为 '2' 未返回,
-- 都已返回而有不同意答辩的为 '0' 未通过, 否则为 '1' 通过
create procedure p_mscjgxmsjg_proc
	@xh varchar(20)
as
update db_msxsxx set msjg=case
	when exists(select * from db_xswsjlb where xh=@xh and isnull(wcbj,'0')<>'1') then '2'
	when exists(select * from db_xswsjlb where xh=@xh and isnull(sftydb,'')<>'1') then '0'
	else '1' end
where xh=@xh
