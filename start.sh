#!/usr/bin/env bash
# Builds the site and starts the SQL Server stand-in, fastcgi-mono-server4 and nginx.
# The site is then on http://127.0.0.1:8080/ until Ctrl-C, which stops all three.
# B2B_DB names the SQLite file of the stand-in (default: db/B2Bsite.db, made from db/B2Bsite.sql when missing).
set -eu
top=$(cd "$(dirname "$0")" && pwd)
run=${B2B_RUN:-$top/.run}
db=${B2B_DB:-$top/db/B2Bsite.db}
dotnet build "$top/src/B2Bsite.csproj" -nologo -v q
dotnet build "$top/stubs/SqlServer/SqlServer.csproj" -nologo -v q -o "$top/stubs/SqlServer/bin/out"
mkdir -p "$run"
pids=()
stop() { trap - EXIT INT TERM; kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; }
trap stop EXIT INT TERM
dotnet "$top/stubs/SqlServer/bin/out/SqlServer.dll" 14330 "$db" "$top/db/B2Bsite.sql" >"$run/sqlserver.log" 2>&1 &
pids+=($!)
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$top/src" /socket=tcp:127.0.0.1:9000 >"$run/fastcgi.log" 2>&1 &
pids+=($!)
sed "s#SITE_ROOT#$top/src#" "$top/host/nginx.conf" >"$run/nginx.conf"
nginx -p "$run" -c "$run/nginx.conf" &
pids+=($!)
echo "B2Bsite: http://127.0.0.1:8080/"
wait
