-- 系统参数生效(SysMsg/SystemSetting 保存 syspara 后): 页面保存而各页不从 syspara 读的设置, 带到程序读它们的地方
-- 1) 学位委员会届数 xwhjs、名称 xwhmc(同 SysMsg/DegreeCommitteeCreate 的届数与名称): 该届(xk_xwh.xwhbh 前两位)的学位(分)委员会启用,
--    其余各届停用(qybz, 同 Degree/DegreeCommitteeAdd 的启用; 各页按 qybz='1' 取当前的委员会), 该届校学位委员会(xwhbh 末两位 '00')改名为 xwhmc;
--    还没有该届的委员会时不变
-- 2) 导师审核开关: 左侧菜单(t_comm_module.visible, leftmenu 只列 visible='1' 的模块)是否列出导师的审核页:
--    shsjdssh 社会实践(shsjshlist_dssh), jxsjdssh 教学实践(jxsjshlist_dssh, PracticeGradingAudit), zxsbgdssh 学术报告与 cjxshddssh 参加学术活动(xsbglist_dssh),
--    wxydbgdssh 文献阅读报告(ProposalSupervisorList), pyjhdssh 培养计划(pyjh_dssh), zqkhdssh 中期考核(Grades/zqsxsh_dssh)
create procedure p_gmis_init
as
declare @xwhjs nvarchar(50), @xwhmc nvarchar(100)
select @xwhjs=xwhjs, @xwhmc=xwhmc from syspara
if exists(select * from xk_xwh where left(xwhbh,2)=@xwhjs)
begin
	update xk_xwh set qybz='0'
	update xk_xwh set qybz='1' where left(xwhbh,2)=@xwhjs
	if isnull(@xwhmc,'')<>''
		update xk_xwh set xwhmc=@xwhmc where xwhbh=@xwhjs+'00'
end
update t_comm_module set visible=(select case when shsjdssh='1' then '1' else '0' end from syspara) where target='Scheduling/shsjshlist_dssh.aspx'
update t_comm_module set visible=(select case when jxsjdssh='1' then '1' else '0' end from syspara) where target in ('Scheduling/jxsjshlist_dssh.aspx','Scheduling/PracticeGradingAudit.aspx')
update t_comm_module set visible=(select case when zxsbgdssh='1' or cjxshddssh='1' then '1' else '0' end from syspara) where target='Scheduling/xsbglist_dssh.aspx'
update t_comm_module set visible=(select case when wxydbgdssh='1' then '1' else '0' end from syspara) where target='Scheduling/ProposalSupervisorList.aspx'
update t_comm_module set visible=(select case when pyjhdssh='1' then '1' else '0' end from syspara) where target='Scheduling/pyjh_dssh.aspx'
update t_comm_module set visible=(select case when zqkhdssh='1' then '1' else '0' end from syspara) where target='Grades/zqsxsh_dssh.aspx'
GO
