#!/usr/bin/env bash
# Builds the whole solution and runs the tests, starting the project's MariaDB first.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/db.sh
dotnet build Solvorio.sln -c Release -nologo -v q
dotnet test tests/Solvorio.Tests/Solvorio.Tests.csproj -c Release --no-build -nologo "$@"
