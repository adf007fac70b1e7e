-- 课程节次
CREATE TABLE py_kcjc (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	mc nvarchar(20) NULL,		-- 名称(节次)
	sortid int NULL,			-- 序号
	sjbz char(1) NULL,			-- 时间标志 '1' 上午 '2' 下午 '3' 晚上
	btime nvarchar(10) NULL,	-- 开始时间
	etime nvarchar(10) NULL		-- 结束时间
)
