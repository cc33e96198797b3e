#!/usr/bin/env bash
# Installs Mono and MariaDB from Debian's packages where they are missing, starts MariaDB on
# 127.0.0.1:3306 (data in $IRIS_DB_DIR, default /tmp/irisdb) unless it is running, and loads
# src/schema.sql into the databases iris_local and iris_server, reached as user iris, password iris.
set -euo pipefail
cd "$(dirname "$0")"
dir=${IRIS_DB_DIR:-/tmp/irisdb}
if ! command -v mono >/dev/null || ! command -v mariadbd >/dev/null || [ ! -e /usr/lib/libgdiplus.so ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libgdiplus mariadb-server >/dev/null
    service mariadb stop >/dev/null 2>&1 || true
fi
if ! mariadb-admin --socket="$dir/sock" ping >/dev/null 2>&1; then
    [ -d "$dir/mysql" ] || mariadb-install-db --user=root --datadir="$dir" >/dev/null 2>&1
    nohup mariadbd --user=root --datadir="$dir" --socket="$dir/sock" --port=3306 \
        --bind-address=127.0.0.1 >"$dir.log" 2>&1 &
    for _ in $(seq 60); do
        mariadb-admin --socket="$dir/sock" ping >/dev/null 2>&1 && break
        sleep 1
    done
fi
db="mariadb --socket=$dir/sock -uroot"
$db -e "CREATE DATABASE IF NOT EXISTS iris_local; CREATE DATABASE IF NOT EXISTS iris_server;
    CREATE USER IF NOT EXISTS 'iris'@'localhost' IDENTIFIED BY 'iris';
    CREATE USER IF NOT EXISTS 'iris'@'127.0.0.1' IDENTIFIED BY 'iris';
    GRANT ALL ON iris_local.* TO 'iris'@'localhost', 'iris'@'127.0.0.1';
    GRANT ALL ON iris_server.* TO 'iris'@'localhost', 'iris'@'127.0.0.1';"
$db iris_local < src/schema.sql
$db iris_server < src/schema.sql
