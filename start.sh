#!/usr/bin/env bash
# Gmis 启动: ./start.sh 构建(需要时)并启动 SQL Server 替身、fastcgi-mono-server4 与 nginx; ./start.sh stop 停止.
# 设置(环境变量): GMIS_HTTP_PORT(8080) GMIS_FCGI_PORT(9000) GMIS_SQL_PORT(14330) GMIS_RUN(run) GMIS_SQL_DATA($GMIS_RUN/gmis.db)
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
cd "$ROOT"
HTTP_PORT=${GMIS_HTTP_PORT:-8080}
FCGI_PORT=${GMIS_FCGI_PORT:-9000}
export GMIS_SQL_PORT=${GMIS_SQL_PORT:-14330}
RUN=$(mkdir -p "${GMIS_RUN:-run}" && cd "${GMIS_RUN:-run}" && pwd)
export GMIS_SQL_DATA=${GMIS_SQL_DATA:-$RUN/gmis.db}
export MONO_IOMAP=all
URL="http://127.0.0.1:$HTTP_PORT/login.aspx"
SQLDLL=stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll

# pid 文件中的进程仍在运行(且确是它)
alive() { local pid; pid=$(cat "$RUN/$1.pid" 2>/dev/null) && grep -qa "$2" /proc/$pid/cmdline 2>/dev/null; }

stop() {
	for p in nginx:nginx mono:fastcgi-mono sql:SqlServerStandIn; do
		alive ${p%%:*} ${p#*:} || { rm -f "$RUN/${p%%:*}.pid"; continue; }
		pid=$(cat "$RUN/${p%%:*}.pid")
		kill $pid 2>/dev/null || true
		for _ in $(seq 50); do kill -0 $pid 2>/dev/null || break; sleep 0.1; done
		kill -9 $pid 2>/dev/null || true
		rm -f "$RUN/${p%%:*}.pid"
	done
}

if [ "${1:-}" = stop ]; then stop; echo "stopped"; exit 0; fi

if alive nginx nginx && alive mono fastcgi-mono && alive sql SqlServerStandIn; then echo "already running: $URL"; exit 0; fi
stop

# 构建: 源文件比输出新时才构建
newer() { [ ! -f "$1" ] || [ -n "$(find "${@:2}" -newer "$1" -type f \( -name '*.cs' -o -name '*.c' -o -name '*.csproj' \) -not -path '*/obj/*' -not -path '*/bin/*' -print -quit)" ]; }
if newer src/bin/Gmis.dll Gmis.csproj src $(ls -d stubs/*/ | grep -v SqlServer); then dotnet build Gmis.csproj -nologo -v q; touch src/bin/Gmis.dll; fi
if newer $SQLDLL stubs/SqlServer; then dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q; touch $SQLDLL; fi

# SQL Server 替身(数据文件不存在时由 db/ 建库)
: > "$RUN/sql.log"
nohup dotnet $SQLDLL < /dev/null > "$RUN/sql.log" 2>&1 &
echo $! > "$RUN/sql.pid"
for _ in $(seq 300); do grep -q "listening on" "$RUN/sql.log" && break; kill -0 $(cat "$RUN/sql.pid") 2>/dev/null || { cat "$RUN/sql.log"; exit 1; }; sleep 0.2; done
grep -q "listening on" "$RUN/sql.log" || { echo "SQL Server stand-in did not start"; cat "$RUN/sql.log"; exit 1; }

# Mono ASP.NET (fastcgi)
LD_LIBRARY_PATH="$ROOT/src/bin" nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FCGI_PORT /logfile="$RUN/fastcgi.log" /loglevels=Standard < /dev/null > "$RUN/mono.log" 2>&1 &
echo $! > "$RUN/mono.pid"

# nginx: 静态文件自行送出, ASP.NET 文件交给 mono
mkdir -p "$RUN/tmp"
cat > "$RUN/nginx.conf" <<EOF
$( [ "$(id -u)" = 0 ] && echo "user root;" )
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
	include /etc/nginx/mime.types;
	charset utf-8;
	access_log $RUN/nginx-access.log;
	client_body_temp_path $RUN/tmp/body;
	fastcgi_temp_path $RUN/tmp/fastcgi;
	proxy_temp_path $RUN/tmp/proxy;
	uwsgi_temp_path $RUN/tmp/uwsgi;
	scgi_temp_path $RUN/tmp/scgi;
	client_max_body_size 50m;
	server {
		listen 127.0.0.1:$HTTP_PORT;
		root $ROOT/src;
		index login.aspx default.aspx default.htm;
		# 学生信息页在 Student/ 下, 各处的链接还指向旧目录 xjgl/、StudentRecords/ 或链接所在的目录
		location ~ ^/(xjgl|StudentRecords|Scheduling|Enrollment)/(student_info\d\.aspx)$ { return 302 /Student/\$2\$is_args\$args; }
		# 学生信息页的 returnPage 还按旧目录写 (xlslist.aspx、StudentList.aspx), 这些列表在 StudentRecords/ 下
		location ~ ^/Student/(xlslist|StudentList)\.aspx$ { return 302 /StudentRecords/\$1.aspx\$is_args\$args; }
		# 导师基本信息页在 DisciplineBuild/TutorInfo/ 下, 各处的链接还指向旧目录 xkjsb/ssdsjbxx/、Enrollment/ssdsjbxx/
		location ~ ^/(xkjsb|Enrollment)/ssdsjbxx/ssdsjbxx\.aspx$ { return 302 /DisciplineBuild/TutorInfo/ssdsjbxx.aspx\$is_args\$args; }
		location ~* (^/(bin|obj)/|\.(aspx|ascx|asax|ashx|asmx|axd|config|cs|csproj)$) {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
		# 华表(Cell)报表控件的替身脚本, 打印页面以 <script src> 载入
		location = /stubs/Cell/cell.js { alias $ROOT/stubs/Cell/cell.js; }
		# 学生照片存在 studentphoto/, 打印页面的报表图片链接写作 /StudentPhoto/ (Windows 上不分大小写)
		location ^~ /StudentPhoto/ { alias $ROOT/src/studentphoto/; }
		# 导出文件写作 .dbf, 有的页面链接 .DBF (Windows 上不分大小写)
		location ~ ^(/out/.*)\.DBF$ { try_files \$1.dbf =404; }
	}
}
EOF
nginx -c "$RUN/nginx.conf" -p "$RUN" < /dev/null >> "$RUN/nginx-error.log" 2>&1

# 等 login.aspx 应答(首次要编译页面)
for _ in $(seq 240); do
	code=$(curl -s -o /dev/null -w '%{http_code}' "$URL" || true)
	[ "$code" = 200 ] && { echo "Gmis: $URL"; exit 0; }
	kill -0 $(cat "$RUN/mono.pid") 2>/dev/null || { cat "$RUN/mono.log"; exit 1; }
	sleep 0.5
done
echo "login.aspx did not answer (last HTTP $code); logs in $RUN"; exit 1
