#!/usr/bin/env bash
# Starts the stand-in cloud service (Program.cs says what it stands in for) on 127.0.0.1.
# Usage: stubs/Cloud/start.sh [PORT] [EMAIL:PASSWORD ...]
# Point the program at it with CloudUrl=http://127.0.0.1:PORT/ in BelvevikSettings.ini beside
# the program (bin/Debug/net48/). Enter or Ctrl+C stops it.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-8085}
shift || true
args=(--port "$port")
for account in "$@"; do args+=(--account "$account"); done
if ! command -v mono >/dev/null; then apt-get update && apt-get install -y mono-complete; fi
dotnet build "$here/Cloud.csproj" -nologo -v q >/dev/null
exec mono "$here/bin/Debug/net48/Cloud.exe" "${args[@]}"
