-- 删除学生(StudentRecords/xlslist, tdxlslist, StudentList): 该学生的成绩、处分、贷款与学籍
create procedure p_del_xh
	@xh varchar(20)
as
delete from py_cj where xh=@xh
delete from xj_cfxx where xh=@xh
delete from xj_xszxdk where xh=@xh
delete from xj where xh=@xh
