-- 调查(评教)主表; dcfs='3' 时 dcmc 存课程编号
CREATE TABLE dcmain (
	dcid int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dcmc varchar(200) NULL,				-- 调查名称(或课程编号)
	dcmc1 varchar(200) NULL,			-- 调查标题
	dcfs varchar(10) NULL,				-- 调查方式
	dccs int NULL,						-- 调查次数类型
	dclbid int NULL,					-- 调查类别
	dcjlrenid varchar(20) NULL,			-- 建立人
	dcjlrxm varchar(50) NULL,
	dcsx varchar(10) NULL,
	dckssj datetime NULL,				-- 开始时间
	dcjssj datetime NULL,				-- 结束时间
	dcsyxs varchar(10) NULL,
	dcfw int NULL,						-- 用户范围
	dclx varchar(10) NULL				-- 调查种类
)
