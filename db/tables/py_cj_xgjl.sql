-- 成绩修改记录
CREATE TABLE py_cj_xgjl (
	id int IDENTITY(1,1) PRIMARY KEY,
	xh nvarchar(20) NULL,				-- 学号
	xqbh nvarchar(10) NULL,				-- 修读学期
	kcbh nvarchar(20) NULL,				-- 课程
	cj1 nvarchar(20) NULL,				-- 原成绩
	cj2 nvarchar(20) NULL,				-- 新成绩
	xgr nvarchar(50) NULL,				-- 修改人
	xgrq nvarchar(20) NULL				-- 修改日期
)
