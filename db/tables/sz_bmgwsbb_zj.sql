-- 助教岗位的课程; 列顺序即 szsgsbadd 的 insert into sz_bmgwsbb_zj select ... 的顺序
CREATE TABLE sz_bmgwsbb_zj (
	gwid int NOT NULL,				-- sz_bmgwsbb.gwid
	kcmc nvarchar(100) NULL,		-- 课程名称
	zjjs nvarchar(50) NULL,			-- 主讲教师
	jszc nvarchar(50) NULL,			-- 教师职称
	kkxnjxq nvarchar(50) NULL,		-- 开课学年及学期
	kkyx nvarchar(100) NULL,		-- 开课院系
	kclx nvarchar(50) NULL,			-- 课程类型
	weekxs nvarchar(20) NULL,		-- 周学时
	zxs nvarchar(20) NULL,			-- 总学时
	xf nvarchar(20) NULL,			-- 学分
	xkrs nvarchar(20) NULL,			-- 选课人数
	bz nvarchar(500) NULL
)
