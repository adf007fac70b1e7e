-- 培养业务费标准: 每个学科门类(xk_ml.mldm, 专业代码前两位)一名学生一年的导师培养业务费标准与学位点标准
CREATE TABLE py_pyywf (
	mldm nvarchar(10) NOT NULL PRIMARY KEY,	-- 门类代码
	ywfbz decimal(10,2) NULL,			-- 导师业务费标准
	xwdbz decimal(10,2) NULL			-- 学位点标准
)
