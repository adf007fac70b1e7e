-- 设置当前学期后更新课程开课标记(setcurrterm): 非永不开课(pybj 2)的课程, 开课季节(kkjj: 0 春季, 1 秋季, 2 春秋季)加 1 等于当前学期的 term 时不开课(0), 否则开课(1);
-- 与 Scheduling/kckksz 的"复位"同一条更新
create procedure p_xqszgxkckk_proc
as
update py_kc set pybj=case when kkjj+1=(select term from py_tabterm where currentxq=1) then '0' else '1' end where pybj!='2'
