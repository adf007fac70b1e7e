-- 博士报考类别代码(Admissions/bsbmxxview)
CREATE TABLE dm_bklbm_bs (
	bklbm nvarchar(10) NOT NULL PRIMARY KEY,
	bklb nvarchar(100) NULL
)
