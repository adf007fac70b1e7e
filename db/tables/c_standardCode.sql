-- 标准码目录: 一级(levelid 1)为分类, 其下以 id 前缀相连的为代码表(codeTable, 代码字段 codeField1, 名称字段 codeField2); Enable 空或 '1' 为启用
create table c_standardCode (
	id varchar(20) not null primary key,
	codeName nvarchar(50) null,
	codeTable varchar(50) null,
	codeField1 varchar(50) null,
	codeField2 varchar(50) null,
	levelid varchar(2) null,
	sortid int null,
	Enable char(1) null
)
