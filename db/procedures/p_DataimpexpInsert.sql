-- 数据导入字段对照的新增(Admissions2/DataImportManagePage); @id 不用(标识列)
create procedure p_DataimpexpInsert
	@id int,
	@actionid nvarchar(50),
	@stablename nvarchar(50),
	@sfield nvarchar(50),
	@sfieldtype nvarchar(20),
	@ttablename nvarchar(50),
	@tfield nvarchar(50),
	@tfieldtype nvarchar(20),
	@desc nvarchar(200),
	@sformat nvarchar(200)
as
insert into dataimpexp (actionid,stablename,sfield,sfieldtype,ttablename,tfield,tfieldtype,[desc],sformat)
values (@actionid,@stablename,@sfield,@sfieldtype,@ttablename,@tfield,@tfieldtype,@desc,@sformat)
