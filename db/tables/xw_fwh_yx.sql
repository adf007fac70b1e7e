-- 学位分委员会所辖院系
CREATE TABLE xw_fwh_yx (
	fwhbh nvarchar(10) NOT NULL,	-- 分委员会(xk_xwh.xwhbh)
	yxsh nvarchar(10) NOT NULL	-- 院系(py_xs.xsbh)
)
