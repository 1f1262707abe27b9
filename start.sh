#!/usr/bin/env bash
# Starts the ERP server stand-in on 127.0.0.1 and the phone stand-in pointed at it.
set -e
cd "$(dirname "$0")"
port=${PORT:-5080}
dotnet build stubs/Device -nologo -v q
dotnet build stubs/ErpServer -nologo -v q
dotnet run --no-build --project stubs/ErpServer -- --urls "http://127.0.0.1:$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
MELVOBEX_API_URL="http://127.0.0.1:$port/WEBAPI/api/" dotnet run --no-build --project stubs/Device
