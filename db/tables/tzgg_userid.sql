-- 通知公告的接收人
CREATE TABLE tzgg_userid (
	tzid int NOT NULL,					-- 通知 id
	userid varchar(20) NOT NULL,		-- 接收人(导师、教师或用户编号)
	PRIMARY KEY (tzid, userid)
)
