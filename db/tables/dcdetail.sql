-- 调查题目(dcpg/dcpgedit 录入, dcindex 作答)
CREATE TABLE dcdetail (
	dctmid int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dcid int NULL,	-- 调查(dcmain.dcid)
	dctmnr nvarchar(500) NULL,	-- 题目内容
	dctmda nvarchar(2000) NULL,	-- 各选项, 逗号分隔
	dcdasm int NULL,	-- 选项数
	dctmlx varchar(10) NULL,	-- 题型('1' 单选, '2' 多选)
	dczdy int NULL	-- 1 可另填意见
)
