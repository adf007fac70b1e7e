-- 岗位考核评价等级代码
CREATE TABLE dm_szkhdj (
	dm nvarchar(10) NOT NULL PRIMARY KEY,
	dmmc nvarchar(50) NULL
)
