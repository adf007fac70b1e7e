-- 学位英语证书号编排(DegreeEnglish/AdmissionTicketPage 的"编排"): 考期 @kqbh 中成绩及格(cxcj>=60)的学生按学号
-- 依次编证书编号 = 考期编号 + 四位序号
create procedure xwyyzshbp_proc
	@kqbh varchar(20)
as
update yytk_bxcj set zsbh=@kqbh+right('0000'+convert(varchar(10),(select count(*) from yytk_bxcj b where b.kqbh=@kqbh and b.cxcj>=60 and b.xh<=yytk_bxcj.xh)),4)
where kqbh=@kqbh and cxcj>=60
