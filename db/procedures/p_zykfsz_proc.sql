-- 语种开放(Scheduling/zykfsz 保存后): 按 py_zykfsz 的开放状态(zt '1' 开放, '0' 关闭)维护语种代码表 dm_yzdmb,
-- 即英语四六级报名(cert46photo)与报名管理(cet46Manage)列出的语种: 关闭的语种从 dm_yzdmb 删去, 开放而不在的由 py_zykfsz 的 gndm, gnmc 补回
create procedure p_zykfsz_proc
as
delete from dm_yzdmb where dm in (select gndm from py_zykfsz where zt='0')
insert into dm_yzdmb (dm, dmmc) select gndm, gnmc from py_zykfsz where zt='1' and gndm not in (select dm from dm_yzdmb)
GO
