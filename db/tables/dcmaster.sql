-- 参加调查的记录(dcpg/dcindex 提交时写入)
CREATE TABLE dcmaster (
	dccjid int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dcid int NULL,	-- 调查(dcmain.dcid)
	dcrenid int NULL,	-- 参加人(用户编号)
	dcxm nvarchar(50) NULL,	-- 参加人姓名
	dccjsj datetime NULL,	-- 参加时间
	dcwcsj datetime NULL,	-- 完成时间
	dcip varchar(50) NULL,	-- IP
	dcbz varchar(10) NULL
)
