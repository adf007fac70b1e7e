-- 指定参加调查的用户(dcpg/dcpgedit 用户范围为指定用户时)
CREATE TABLE dcren (
	dcrenid varchar(20) NULL,	-- 用户编号(sys_user.userid 或学号)
	dcid int NULL	-- 调查(dcmain.dcid)
)
