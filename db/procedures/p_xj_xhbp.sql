-- 学号编排(StudentRecords/xsxhbp_xls, StudentIdAssignPage): 年级 @nj、学生类别 @xslb 尚无学号的新生(zs_xj)逐个编上学号。
-- 学号 = 该类别的学号编码(dm_xhbpdmb.xhbm; YYYY 换成年级, YY 换成年级的后两位) + 流水号, 流水号补零到 syspara.xhlen 的总长;
-- 流水号接在这一前缀已用的最大流水号(zs_xj 与 xj 中)之后; 次序 @pxfs '1' 按专业、院系, '2' 按院系、专业, 再按导师、姓名。
create procedure p_xj_xhbp
	@nj varchar(10),
	@xslb varchar(10),
	@pxfs varchar(1)
as
declare @qz varchar(20), @len int, @max int, @max1 int, @id int
select @qz=upper(isnull(xhbm,'')) from dm_xhbpdmb where xslbm=@xslb
set @qz=replace(replace(isnull(@qz,''),'YYYY',@nj),'YY',right(@nj,2))
select @len=convert(int,xhlen)-len(@qz) from syspara
select @max=isnull(max(convert(int,right(xh,@len))),0) from zs_xj where xh like @qz+'%' and len(xh)=len(@qz)+@len and isnumeric(right(xh,@len))=1
select @max1=isnull(max(convert(int,right(xh,@len))),0) from xj where xh like @qz+'%' and len(xh)=len(@qz)+@len and isnumeric(right(xh,@len))=1
if @max1>@max set @max=@max1
while 1=1
begin
	set @id=null
	if @pxfs='1'
		select top 1 @id=id from zs_xj where nj=@nj and xslb=@xslb and isnull(xh,'')='' order by zydm,yxsh,dsbh,xm
	else
		select top 1 @id=id from zs_xj where nj=@nj and xslb=@xslb and isnull(xh,'')='' order by yxsh,zydm,dsbh,xm
	if @id is null break
	set @max=@max+1
	update zs_xj set xh=@qz+right(replicate('0',@len)+convert(varchar(10),@max),@len) where id=@id
end
