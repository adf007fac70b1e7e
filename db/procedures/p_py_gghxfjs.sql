-- 计算规格化成绩: 学期 @termcode(gghcjjs_popwin 等) 或年级 @nj(GradeCalculationPage) 的各门课程, 成绩按同学期同课程同范围的最高分折为百分(gghcj)
create procedure p_py_gghxfjs
	@termcode varchar(10) = null,
	@nj varchar(10) = null
as
update py_cj set gghcj=round(cj*100/(select max(b.cj) from py_cj b where b.termcode=py_cj.termcode and b.kcbh=py_cj.kcbh
		and (@nj is null or b.xh in (select xh from xj where nj=@nj))),1)
where cj is not null and (@termcode is null or termcode=@termcode) and (@nj is null or xh in (select xh from xj where nj=@nj))
