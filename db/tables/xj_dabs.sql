-- 学生档案报送信息; 列的次序即 dabsgl 的 insert ... select 的次序
CREATE TABLE xj_dabs (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	dwdz nvarchar(200) NULL,			-- 档案接收单位地址
	jyh nvarchar(50) NULL,				-- 机要号
	jcsj datetime NULL				-- 寄出时间
)
