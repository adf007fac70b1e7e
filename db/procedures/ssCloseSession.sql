-- session 结束时关闭系统戳记表中的 session (Global.asax Session_End)
create procedure ssCloseSession
	@SessionID varchar(100)
as
update sssession set closetime=getdate() where sessionid=@SessionID and closetime is null
