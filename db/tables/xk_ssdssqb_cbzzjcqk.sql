-- 导师出版著作教材情况
CREATE TABLE xk_ssdssqb_cbzzjcqk (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	userid nvarchar(20) NULL,			-- 导师编号
	mc nvarchar(200) NULL,				-- 名称
	lb char(1) NULL,					-- 1 专著, 2 教材
	cbdw nvarchar(100) NULL,			-- 出版单位
	rq datetime NULL,					-- 日期
	pm nvarchar(20) NULL				-- 排名
)
