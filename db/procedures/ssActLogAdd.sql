-- 记录一次页面操作(WebControl/PageTitle 装载时调用)
create procedure ssActLogAdd
	@EmpName varchar(50),
	@Action varchar(200),
	@LogTable varchar(20),
	@LogTarget varchar(200),
	@IP varchar(50),
	@LoginID varchar(50)
as
insert into ssactlog (empname, action, logtable, logtarget, ip, loginid, ldate)
values (@EmpName, @Action, @LogTable, @LogTarget, @IP, @LoginID, getdate())
