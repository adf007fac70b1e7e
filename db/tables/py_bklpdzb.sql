-- 与本科教务系统的编码对照(dzlx: 'yx' 院系, 'rkjs' 任课教师, 'skjs' 上课教室)
CREATE TABLE py_bklpdzb (
	dzlx nvarchar(10) NOT NULL,	-- 对照类型
	yjsdm nvarchar(20) NOT NULL,	-- 研究生系统编码
	bkdm nvarchar(20) NULL,		-- 本科系统编码
	yxsh nvarchar(10) NULL		-- 所属院系
)
