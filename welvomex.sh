#!/usr/bin/env bash
# WelvoMex: build, start and test.
#   ./welvomex.sh start   builds, then runs the SQL Server stand-in, fastcgi-mono-server4 and nginx
#                         on loopback until stopped (Ctrl+C)
#   ./welvomex.sh test    builds, starts the same three, runs the tests, then stops them
set -euo pipefail
cd "$(dirname "$0")"
top=$(pwd)
run="$top/run"
root="$top/001_WelvoMexWeb/src"
sql_port=14330
fastcgi_port=19005
http_port=8085

build() {
    dotnet build WelvoMex.slnx -nologo -v quiet -clp:ErrorsOnly
}

start() {
    rm -rf "$run" && mkdir -p "$run"
    mono "$top/stubs/SqlServer/bin/Debug/net48/WelvoMex.SqlServerStandIn.exe" "$sql_port" > "$run/sqlserver.log" 2>&1 &
    pids="$!"
    fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:"$fastcgi_port" > "$run/fastcgi.log" 2>&1 &
    pids="$pids $!"
    sed -e "s#@RUN@#$run#g" -e "s#@ROOT@#$root#g" -e "s#@HTTP_PORT@#$http_port#g" \
        -e "s#@FASTCGI_PORT@#$fastcgi_port#g" 001_WelvoMexWeb/Host/nginx.conf > "$run/nginx.conf"
    nginx -c "$run/nginx.conf" -e "$run/nginx-error.log" &
    pids="$pids $!"
    trap 'kill $pids 2>/dev/null; wait 2>/dev/null' EXIT
    trap 'exit 130' INT TERM
    # The first request compiles the pages; wait until the grid page answers.
    for _ in $(seq 1 120); do
        if curl -sf -o /dev/null "http://127.0.0.1:$http_port/News/ViewNews.aspx"; then
            return 0
        fi
        sleep 1
    done
    echo "the program did not start; see $run" >&2
    return 1
}

case "${1:-}" in
    start)
        build
        start
        echo "WelvoMex is running: http://127.0.0.1:$http_port/News/ViewNews.aspx (Ctrl+C stops it)"
        wait
        ;;
    test)
        # The tests run the program away from UTC, so that local time and UTC differ.
        export TZ=America/Chicago
        build
        start
        dotnet test tests/WelvoMex.Tests --no-build -nologo
        ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2
        ;;
esac
