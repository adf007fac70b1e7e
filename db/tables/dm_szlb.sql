-- 学生助教/助研/助管岗位类别代码(szlbm '1' 助教, '2' 助研, '3' 助管)
CREATE TABLE dm_szlb (
	szlbm nvarchar(10) NOT NULL PRIMARY KEY,
	szlb nvarchar(50) NULL
)
