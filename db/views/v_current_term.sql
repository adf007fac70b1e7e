-- 当前学期
create view v_current_term as
select * from py_tabterm where currentxq='1'
