#!/usr/bin/env bash
# Builds the whole solution and runs the tests, starting the project's MariaDB first. The tests start on no database:
# the one that app.config names (and its attachments' one) is dropped, and the program makes it again. Rows that earlier
# runs left would fill the code ranges that the tests' ledgers and parties take, and slow every list.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/db.sh
DB="$(sed -n 's/.*<Database [^>]*name="\([^"]*\)".*/\1/p' WebSolvorio/app.config)"
mariadb --no-defaults --protocol=socket --socket="${SOLVORIO_DB_DIR:-/tmp/solvorio-mariadb}/mysqld.sock" -u "$(id -un)" \
    -e "DROP DATABASE IF EXISTS \`$DB\`; DROP DATABASE IF EXISTS \`${DB}Att\`"
dotnet build Solvorio.sln -c Release -nologo -v q
dotnet test tests/Solvorio.Tests/Solvorio.Tests.csproj -c Release --no-build -nologo "$@"
