-- 专业(学术学位 + 专业学位); id = 学生分类首位 + 专业代码(xj: left(xsfl,1)+zydm)
CREATE VIEW v_zy AS
	SELECT '1' + zydm AS id, zydm, mc AS zymc, jwzydm, xz, jc FROM py_zy
	UNION ALL
	SELECT '2' + xwzydm AS id, xwzydm AS zydm, xwzymc AS zymc, jwzydm, xz, jc FROM xk_sbxwzy
