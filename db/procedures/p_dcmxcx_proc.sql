-- 评教答案明细(dcpg/SurveyAnalysis 导出 out/kcpj.dbf): 调查种类 @dclb(dcmain.dclx)、调查标题 @dcmc(dcmain.dcmc1)的课程评教(dcfs='3', dcmc 为课程编号)
-- 每份答卷(dcmaster)每题(dcdetail)一行: 课程(py_kc)、参加人、参加时间、题目、所选选项(dcdaan.dcda, a 为第一项)、另填意见(dcdaan.dczxda)
create procedure p_dcmxcx_proc
	@dclb varchar(10),
	@dcmc varchar(200)
as
select a.dcid,a.dcmc kcbh,kcmc=(select kcmc from py_kc where kcbh=a.dcmc),m.dccjid,m.dcrenid,m.dcxm,m.dccjsj,
	t.dctmid,t.dctmnr,t.dctmda,d.dcda,d.dczxda
from dcmain a join dcmaster m on m.dcid=a.dcid
	join dcdaan d on d.dccjid=m.dccjid
	join dcdetail t on t.dctmid=d.dctmid
where a.dcfs='3' and a.dclx=@dclb and a.dcmc1=@dcmc
order by a.dcmc,m.dccjid,t.dctmid
GO
