-- 院级研究生三段考核记录(Grades/CollegeAssessmentEntry), 列次序即其 insert 的次序
CREATE TABLE xw_yxysdkhjlb (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号
	nlzk nvarchar(10) NULL,				-- 能力状况
	zhnl nvarchar(10) NULL,				-- 综合能力
	sxpd nvarchar(10) NULL				-- 思想品德
)
