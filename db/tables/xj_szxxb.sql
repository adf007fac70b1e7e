-- 学生助教/助研/助管发放记录; 列顺序即 Insert Into xj_szxxb select @nd,@termcode,@xh,lb,@ygdw,@je,null 的顺序
CREATE TABLE xj_szxxb (
	nd nvarchar(10) NOT NULL,			-- 年度
	termcode nvarchar(10) NOT NULL,		-- 学期(py_tabterm.termcode)
	xh nvarchar(20) NOT NULL,
	lb nvarchar(10) NOT NULL,			-- 类别(dm_szlb.szlbm)
	ygdw nvarchar(100) NULL,			-- 用工单位
	je decimal(10,2) NULL,				-- 金额
	bz nvarchar(200) NULL
)
