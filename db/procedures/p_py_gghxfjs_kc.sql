-- 按课程计算规格化成绩: 学期 @termcode 课程 @kcbh1 的成绩按该课程最高分折为百分(gghcj)
create procedure p_py_gghxfjs_kc
	@termcode varchar(10),
	@kcbh1 varchar(20)
as
update py_cj set gghcj=round(cj*100/(select max(b.cj) from py_cj b where b.termcode=py_cj.termcode and b.kcbh=py_cj.kcbh),1)
where termcode=@termcode and kcbh=@kcbh1 and cj is not null
