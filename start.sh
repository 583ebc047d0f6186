#!/bin/bash
# 启动商城：fastcgi-mono-server4 在 nginx 之后，都只监听 127.0.0.1；数据库不存在时按 App_Data/Store.sql 创建。
# 用法：./start.sh [网站根目录，默认 src] [端口，默认 8080]（FastCGI 用下一个端口）
ROOT=$(cd "${1:-$(dirname "$0")/src}" && pwd)
PORT=${2:-8080}
RUN=$(mktemp -d)
[ -f "$ROOT/App_Data/Store.db" ] || sqlite3 "$ROOT/App_Data/Store.db" < "$ROOT/App_Data/Store.sql" || exit 1
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT;
        location / {
            fastcgi_pass 127.0.0.1:$((PORT + 1));
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$ROOT"/ /socket=tcp:127.0.0.1:$((PORT + 1)) &
FCGI=$!
nginx -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $FCGI $NGINX 2>/dev/null; rm -rf "$RUN"' EXIT INT TERM
wait
