-- 留学(进修)过程信息(Graduation/RecordListPage, TrainingRecordAddPage, TrainingRecordEditPage)
CREATE TABLE LXGCXXB (
	XH nvarchar(20) NOT NULL PRIMARY KEY,	-- 编号(学号)
	XM nvarchar(50) NULL,	-- 姓名
	DW nvarchar(200) NULL,	-- 单位
	KTMC nvarchar(200) NULL,	-- 课题名称
	LXLB nvarchar(50) NULL,	-- 类别
	FJ nvarchar(200) NULL,	-- 附件文件名
	SJ datetime NULL,	-- 时间
	JZRQ datetime NULL	-- 截止日期
)
