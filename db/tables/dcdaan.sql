-- 调查的答案(dcpg/dcindex 写入, SurveyDetail 统计)
CREATE TABLE dcdaan (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dcda varchar(100) NULL,	-- 所选选项(a, b, ... 逗号分隔)
	dczxda nvarchar(1000) NULL,	-- 另填意见
	dctmid int NULL,	-- 题目(dcdetail.dctmid)
	dccjid int NULL,	-- 参加记录(dcmaster.dccjid)
	dcid int NULL	-- 调查(dcmain.dcid)
)
