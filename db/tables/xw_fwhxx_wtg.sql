-- 分委员会讨论后被打回的学生(xw_fwhxx 的行, 列同 xw_fwhxx: insert into xw_fwhxx_wtg select * from xw_fwhxx)
CREATE TABLE xw_fwhxx_wtg (
	xh nvarchar(20) NOT NULL,	-- 学号(xj.xh)
	xm nvarchar(50) NULL,	-- 姓名
	xwhdm nvarchar(10) NULL,	-- 分委员会(xk_xwh.xwhbh)
	xwlxm nvarchar(10) NULL,	-- 学位类型码(dm_xwlx.xwlxm)
	xwlx nvarchar(50) NULL,	-- 学位类型
	dsxm nvarchar(50) NULL,	-- 导师姓名
	zymc nvarchar(100) NULL,	-- 专业名称
	lwtm nvarchar(200) NULL,	-- 学位论文题目
	synd nvarchar(10) NULL,	-- 授予年度
	pc nvarchar(20) NULL,	-- 批次
	cxrs int NULL,	-- 出席人数
	tyrs decimal(5,0) NULL,	-- 同意人数
	xwsyyf nvarchar(20) NULL,	-- 学位授予与否(建议/不建议)
	shjg char(1) NULL,	-- 审核结果('1' 通过, '0' 未通过)
	xwhcxrs int NULL,	-- 校学位委员会出席人数
	xwhtyrs int NULL,	-- 同意
	xwhbtyrs nvarchar(10) NULL,	-- 不同意
	xwhqqrs nvarchar(10) NULL,	-- 弃权
	xwhbjjg nvarchar(10) NULL,	-- 校学位委员会表决结果(通过/不通过)
	jsrs int NULL,	-- 答辩委员会: 教授数(xw_lwdbxx.dbjss)
	bdrs int NULL,	-- 博导数
	fjsrs int NULL,	-- 副教授数
	yjyrs int NULL,	-- 硕导数(xw_lwdbxx.dbggs)
	qtrs int NULL,	-- 其他
	cjtprs decimal(5,0) NULL,	-- 参加投票人数(tyrs/cjtprs 为同意比例)
	lwdbcj nvarchar(20) NULL,	-- 论文答辩成绩
	yxxf decimal(6,1) NULL,	-- 有效学分
	yxxf1 decimal(6,1) NULL,	-- 总学分
	zgf decimal(6,1) NULL,	-- 课程最高分
	zdf decimal(6,1) NULL,	-- 课程最低分
	pjf decimal(6,1) NULL,	-- 课程平均分
	qqrs int NULL,	-- 分委员会弃权人数
	btyrs int NULL,	-- 分委员会不同意人数
	xwsyyf1 char(1) NULL,	-- 分委员会是否建议授予学位('1' 建议, '0' 不建议)
	dsbh nvarchar(20) NULL,	-- 导师编号(xk_dsxx.dsbh)
	zydm nvarchar(20) NULL,	-- 专业代码
	wjccqk nvarchar(50) NULL,	-- 违纪处分情况(有/无)
	sxwyytkcj decimal(6,1) NULL,	-- 外语统考成绩
	wkjsjdjzs nvarchar(100) NULL,	-- 计算机等级证书
	bz nvarchar(500) NULL	-- 备注
)
