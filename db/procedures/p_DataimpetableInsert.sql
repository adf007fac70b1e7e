-- 数据导入对照表加一行(dataimpdzb; @id 不用, 由标识列生成)
create procedure p_DataimpetableInsert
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
insert into dataimpetable (actionid, stablename, sfield, sfieldtype, ttablename, tfield, tfieldtype, [desc], sformat)
values (@actionid, @stablename, @sfield, @sfieldtype, @ttablename, @tfield, @tfieldtype, @desc, @sformat)
