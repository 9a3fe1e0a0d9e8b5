#!/usr/bin/env bash
# Builds the example and the stand-in server, starts the server in the background on
# 127.0.0.1:18090 (the address that src/StreamingAssets/sdkconfig.txt names), runs the example
# on this shell's input and stops the server at the end. Arguments go to the example's build,
# e.g. -p:DefineConstants=UNITY_ANDROID for the Android player.
set -e
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -nologo -v q "$@" >&2
dotnet build stubs/Server/Server.csproj -nologo -v q >&2
mkdir -p "${PERSISTENT_DATA_PATH:-persistent}"
dotnet stubs/Server/bin/Debug/net10.0/Server.dll 18090 "${APP_KEY:-YOUR_BASE_APP_KEY}" "${PERSISTENT_DATA_PATH:-persistent}/u8server-users.json" >&2 &
server=$!
trap 'kill $server' EXIT
for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/18090) 2>/dev/null && break; sleep 0.1; done
dotnet example/bin/Debug/net10.0/Example.dll
