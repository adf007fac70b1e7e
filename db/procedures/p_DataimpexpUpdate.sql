-- 数据导入字段对照的修改(Admissions2/DataImportManagePage)
create procedure p_DataimpexpUpdate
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
update dataimpexp set actionid=@actionid,stablename=@stablename,sfield=@sfield,sfieldtype=@sfieldtype,ttablename=@ttablename,
	tfield=@tfield,tfieldtype=@tfieldtype,[desc]=@desc,sformat=@sformat
where id=@id
