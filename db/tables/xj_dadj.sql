-- 学生档案材料登记(各材料 '1' 已接收, '0' 未接收)
CREATE TABLE xj_dadj (
	xh nvarchar(20) NOT NULL PRIMARY KEY,	-- 学号(xj.xh)
	lqdjb char(1) NULL,				-- 录取登记表
	xjclcl char(1) NULL,				-- 学籍处理材料
	jccl char(1) NULL,				-- 奖惩材料
	rdtcl char(1) NULL,				-- 入党(团)材料
	cjd char(1) NULL,				-- 成绩单
	syxwjds char(1) NULL,				-- 授予学位决定书
	dbwyhjy char(1) NULL,				-- 答辩委员会决议
	byyjsdjb char(1) NULL,				-- 毕业研究生登记表
	bdzcg char(1) NULL,				-- 报到证存根
	xwzs char(1) NULL,				-- 学位证书
	byzs char(1) NULL,				-- 毕业证书
	fhbj char(1) NULL,				-- 档案
	tjsj datetime NULL,				-- 提交时间
	tjbj char(1) NULL,				-- 提交标记
	bz nvarchar(500) NULL				-- 备注
)
