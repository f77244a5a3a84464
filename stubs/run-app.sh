#!/usr/bin/env bash
# Runs the SmartHome Android app on the stand-in phone (stubs/AndroidHost) against the stand-in
# server (stubs/EsbServer): builds once, starts the server on 127.0.0.1:${PORT:-5080}, then the
# host in the foreground; arguments go to the host (e.g. --script <file>), stdin is passed through.
# Usage: stubs/run-app.sh [--script <file>]        e.g. echo "tap Login" | stubs/run-app.sh
set -euo pipefail
root="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
port="${PORT:-5080}"
# A relative --script path means the caller's directory.
args=()
while [ $# -gt 0 ]; do
  if [ "$1" = "--script" ] && [ $# -gt 1 ]; then
    case "$2" in /*) args+=("$1" "$2") ;; *) args+=("$1" "$PWD/$2") ;; esac; shift 2
  else args+=("$1"); shift; fi
done
cd "$root"

build() { local out; out="$(dotnet build "$1" -v q -nologo 2>&1)" || { echo "$out" >&2; exit 1; }; }
build SmartHome.sln

dotnet run --no-build --project stubs/EsbServer -- stubs/EsbServer/data.json "$port" >&2 &
server=$!
trap 'kill "$server" 2>/dev/null; wait "$server" 2>/dev/null || true' EXIT

for _ in $(seq 100); do
  if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then break; fi
  if ! kill -0 "$server" 2>/dev/null; then echo "run-app: the server did not start" >&2; exit 1; fi
  sleep 0.2
done
(exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null || { echo "run-app: no server on port $port after 20 s" >&2; exit 1; }

export SMARTHOME_SERVER="http://127.0.0.1:$port"
export WEATHER_SERVER="$SMARTHOME_SERVER"
dotnet run --no-build --project stubs/AndroidHost -- "${args[@]}"
