#!/usr/bin/env bash
# Starts the program: the API stand-in on a free loopback port, then the phone (host) running the app against it.
#   ./start.sh [data-folder]     the data folder is the device's storage (default .quanolin-device); reuse it to restart
set -euo pipefail
cd "$(dirname "$0")"
data="${1:-.quanolin-device}"
dotnet build stubs/QuanoLin.Api/QuanoLin.Api.csproj -v q -nologo >&2
dotnet build stubs/QuanoLin.Mobile.Host/QuanoLin.Mobile.Host.csproj -v q -nologo >&2
log=$(mktemp)
dotnet stubs/QuanoLin.Api/bin/Debug/net10.0/QuanoLin.Api.dll --port 0 > "$log" 2>&1 &
api=$!
trap 'kill $api 2>/dev/null' EXIT
until grep -q "Listening on" "$log"; do sleep 0.2; kill -0 $api || { cat "$log" >&2; exit 1; }; done
export QUANOLIN_API_URL=$(sed -n 's/^Listening on //p' "$log")
echo "API stand-in at $QUANOLIN_API_URL" >&2
dotnet stubs/QuanoLin.Mobile.Host/bin/Debug/net10.0/QuanoLin.Mobile.Host.dll --data "$data"
