-- 学期: currentxq '1' 为当前学期
create table py_tabterm (
	termCode int identity(1,1) not null primary key,
	termName nvarchar(50) null,
	year varchar(10) null,
	term varchar(10) null,
	weeks int null,
	beginTime1 varchar(20) null,
	endTime1 varchar(20) null,
	beginTime2 varchar(20) null,
	endTime2 varchar(20) null,
	beginDate datetime null,
	endDate datetime null,
	xqjj varchar(10) null,
	currentxq char(1) null default '0'
)
