-- 数据导入对照表改 @id 这一行(dataimpdzb)
create procedure p_DataimpetableUpdate
	@id int,
	@actionid varchar(50),
	@stablename varchar(50),
	@sfield varchar(100),
	@sfieldtype varchar(20),
	@ttablename varchar(50),
	@tfield varchar(50),
	@tfieldtype varchar(20),
	@desc varchar(100),
	@sformat varchar(200)
as
update dataimpetable set actionid=@actionid, stablename=@stablename, sfield=@sfield, sfieldtype=@sfieldtype, ttablename=@ttablename,
	tfield=@tfield, tfieldtype=@tfieldtype, [desc]=@desc, sformat=@sformat
where id=@id
