-- 课程排课设置(Scheduling/CourseScheduleSetting): 有 @kcbh 的行则改, 否则增
create procedure p_Py_Kc_pkszInsertUpdate
	@kcbh nvarchar(20),
	@cs int,
	@js int,
	@ksrq nvarchar(20),
	@jsbh nvarchar(20),
	@field1 nvarchar(50),
	@field2 nvarchar(50)
as
if exists (select * from py_kc_pksz where kcbh=@kcbh)
	update py_kc_pksz set cs=@cs,js=@js,ksrq=@ksrq,jsbh=@jsbh,field1=@field1,field2=@field2 where kcbh=@kcbh
else
	insert into py_kc_pksz (kcbh,cs,js,ksrq,jsbh,field1,field2) values (@kcbh,@cs,@js,@ksrq,@jsbh,@field1,@field2)
