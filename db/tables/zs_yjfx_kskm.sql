-- 博士招生研究方向的考试科目(Admissions/ExamSubjectMappingPage; 科目取自 zs_kskm, 代码首位 1 外国语, 2 业务课一, 3 业务课二、三)
CREATE TABLE zs_yjfx_kskm (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	zydm nvarchar(20) NULL,	-- 专业代码
	yjfxm nvarchar(20) NULL,	-- 研究方向码(py_yjfx.yjfxm)
	km1 nvarchar(10) NULL,	-- 外国语
	km2 nvarchar(10) NULL,	-- 业务课一
	km3 nvarchar(10) NULL,	-- 业务课二
	km4 nvarchar(10) NULL,	-- 业务课三
	km21 nvarchar(10) NULL,	-- 业务课一(备选)
	km11 nvarchar(10) NULL,	-- 外国语(备选)
	xsbh nvarchar(10) NULL	-- 院系编号
)
