-- 计算机等级考试(外考)成绩; 列顺序即 insert into py_wkjsjdjks values(xh, sftg, zsmc) 的顺序
CREATE TABLE py_wkjsjdjks (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	sftg char(1) NULL,			-- 是否通过 '1' 通过
	zsmc nvarchar(100) NULL		-- 证书名称
)
