#!/usr/bin/env bash
# ./run.sh check  installs what is missing, builds, and runs the tests under Mono.
# ./run.sh start  builds and serves the screen at http://127.0.0.1:${PORT:-8080}/UID02120A.aspx?ZZLiveBlock=DEMO
set -euo pipefail
cd "$(dirname "$0")"
install() {
	dpkg -s "$@" >/dev/null 2>&1 || { apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "$@"; }
}
case "${1:-}" in
check)
	install mono-devel libmono-sqlite4.0-cil
	dotnet build tests/Tests.csproj -nologo -v q
	mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
		tests/bin/Debug/net48/Tests.dll -noshadow -parallel none
	;;
start)
	install mono-devel libmono-sqlite4.0-cil sqlite3 nginx-light mono-fastcgi-server4
	dotnet build src/UID02120A.csproj -nologo -v q
	site="$PWD/site" port="${PORT:-8080}" fastcgi="${FASTCGI_PORT:-9000}"
	mkdir -p "$site/bin" "$site/App_Data" "$site/nginx/logs"
	cp src/bin/Debug/net48/*.dll "$site/bin/"
	cp src/web.config "$site/"
	# The database is made once; delete site/App_Data/UID02120A.db to start again.
	[ -e "$site/App_Data/UID02120A.db" ] || cat stubs/framework.sql src/UID02120A.sql stubs/signin.sql | sqlite3 "$site/App_Data/UID02120A.db"
	cat > "$site/nginx/nginx.conf" <<CONF
daemon off;
pid $site/nginx/nginx.pid;
error_log $site/nginx/logs/error.log;
events {}
http {
	access_log $site/nginx/logs/access.log;
	client_body_temp_path $site/nginx; fastcgi_temp_path $site/nginx; proxy_temp_path $site/nginx;
	uwsgi_temp_path $site/nginx; scgi_temp_path $site/nginx;
	server {
		listen 127.0.0.1:$port;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME $site\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:$fastcgi;
		}
	}
}
CONF
	fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:"$fastcgi" &
	trap 'kill 0' EXIT
	echo "Open http://127.0.0.1:$port/UID02120A.aspx?ZZLiveBlock=DEMO"
	nginx -c "$site/nginx/nginx.conf"
	;;
*)
	echo "usage: $0 check|start" >&2
	exit 2
	;;
esac
