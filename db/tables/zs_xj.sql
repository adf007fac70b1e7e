-- 新生学籍(招生)
CREATE TABLE zs_xj (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	xh nvarchar(20) NULL	-- 学号
)
