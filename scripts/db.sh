#!/usr/bin/env bash
# Starts the project's MariaDB (Debian's mariadb-server) on 127.0.0.1:3306 with its own data folder, and makes the
# app's user. Settings: sql_mode=MSSQL (square-bracket names in the given SQL) and SIMULTANEOUS_ASSIGNMENT (an UPDATE's SET
# items read the row's old values, as SQL Server reads them), lower_case_table_names=1, utf8mb4.
# Already running: exits 0. The database itself is made by the program (HBFactory.Connect), as app.config names it.
# Env: SOLVORIO_DB_DIR (data folder), SOLVORIO_DB_PORT, SOLVORIO_DB_USER, SOLVORIO_DB_PASSWORD.
set -euo pipefail
DIR="${SOLVORIO_DB_DIR:-/tmp/solvorio-mariadb}"
PORT="${SOLVORIO_DB_PORT:-3306}"
APP_USER="${SOLVORIO_DB_USER:-solvorio}"
APP_PASSWORD="${SOLVORIO_DB_PASSWORD:-solvorio}"
SOCK="$DIR/mysqld.sock"
PATH="$PATH:/usr/sbin:/usr/bin"
OS_USER="$(id -un)"
client() { mariadb --no-defaults --protocol=socket --socket="$SOCK" -u "$OS_USER" "$@"; }

if mariadb-admin --no-defaults --protocol=socket --socket="$SOCK" -u "$OS_USER" ping >/dev/null 2>&1; then
    exit 0
fi
mkdir -p "$DIR"
if [ ! -d "$DIR/data/mysql" ]; then
    mariadb-install-db --no-defaults --user="$OS_USER" --datadir="$DIR/data" --auth-root-authentication-method=socket \
        --skip-test-db >"$DIR/install.log" 2>&1
fi
cat >"$DIR/my.cnf" <<EOF
[mariadbd]
user = $OS_USER
datadir = $DIR/data
socket = $SOCK
pid-file = $DIR/mysqld.pid
log-error = $DIR/error.log
bind-address = 127.0.0.1
port = $PORT
sql_mode = MSSQL,SIMULTANEOUS_ASSIGNMENT
lower_case_table_names = 1
character-set-server = utf8mb4
collation-server = utf8mb4_general_ci
innodb_strict_mode = 0
max_allowed_packet = 256M
skip-name-resolve
EOF
nohup mariadbd --defaults-file="$DIR/my.cnf" >/dev/null 2>&1 &
for _ in $(seq 1 60); do
    if client -e "SELECT 1" >/dev/null 2>&1; then break; fi
    sleep 1
done
client -e "SELECT 1" >/dev/null || { cat "$DIR/error.log" >&2; exit 1; }
client <<EOF
CREATE USER IF NOT EXISTS '$APP_USER'@'127.0.0.1' IDENTIFIED BY '$APP_PASSWORD';
CREATE USER IF NOT EXISTS '$APP_USER'@'localhost' IDENTIFIED BY '$APP_PASSWORD';
GRANT ALL PRIVILEGES ON *.* TO '$APP_USER'@'127.0.0.1';
GRANT ALL PRIVILEGES ON *.* TO '$APP_USER'@'localhost';
EOF
