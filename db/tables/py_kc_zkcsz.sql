-- 组合课程的子课程: 组合课程 kcbh 的成绩由各子课程 zkkcbh 的成绩按比例 szcjbl(小数, 合计不超过 1)合成
CREATE TABLE py_kc_zkcsz (
	kcbh nvarchar(20) NOT NULL,			-- 组合课程(py_kc.kcbh)
	zkkcbh nvarchar(20) NOT NULL,		-- 子课程(py_kc.kcbh)
	szcjbl decimal(5,2) NULL,			-- 所占成绩比例
	bz nvarchar(200) NULL,
	PRIMARY KEY (kcbh, zkkcbh)
)
