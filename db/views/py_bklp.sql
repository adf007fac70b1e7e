-- 编码对照的名称(lx 同 py_bklpdzb.dzlx): 院系、任课教师、上课教室
CREATE VIEW py_bklp AS
	SELECT 'yx' AS lx, xsbh AS dm, xsmc AS dmmc FROM py_xs
	UNION ALL SELECT 'rkjs', jsbh, jsxm FROM py_rkjs
	UNION ALL SELECT 'skjs', jslbh, dz FROM py_jsjbxx
