-- 分班计算规格化成绩: 学期 @termcode 课程 @kcbh 的各选定班(py_jsggh_xzbj), 成绩按本班最高分折为百分(gghcj), 算完的班从选定中除去
create procedure p_py_gghcjjs_fbj
	@termcode varchar(10),
	@kcbh varchar(20)
as
update py_cj set gghcj=round(cj*100/(select max(b.cj) from py_cj b where b.termcode=py_cj.termcode and b.kcbh=py_cj.kcbh and b.bjid=py_cj.bjid),1)
where termcode=@termcode and kcbh=@kcbh and cj is not null and bjid in (select bjid from py_jsggh_xzbj where kcbh=@kcbh)
delete from py_jsggh_xzbj where kcbh=@kcbh
