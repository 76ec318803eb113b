#!/usr/bin/env bash
# The one start command (README "Start"): starts the stand-in company server (stubs/Server/start.sh maps
# its name, and the names the app asks for a magic link (on port 443), to this machine and has it trust the
# server's certificate, so run as root) with its http side on port 80 (the app's server setting is the bare
# name lornero.devserver.example, as a real server's is), waits until its https side is trusted, then starts the app on the
# Android host stand-in (stubs/AndroidHost) in this terminal.
# The server's output (magic links among it) comes to this terminal too; it stops when the app's session ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/AndroidHost -nologo -v q -o stubs/AndroidHost/bin/start
LORNERO_SERVER_HTTP_PORT=${LORNERO_SERVER_HTTP_PORT:-80} LORNERO_SERVER_LOOKUP_PORT=${LORNERO_SERVER_LOOKUP_PORT:-443} stubs/Server/start.sh &
SERVER=$!
trap 'kill $SERVER 2>/dev/null || true' EXIT
until curl -sf "https://app.au.fieldforms.example:${LORNERO_SERVER_LOOKUP_PORT:-443}/signin.json" >/dev/null; do
    kill -0 $SERVER 2>/dev/null || { echo "the stand-in server did not start"; exit 1; }
    sleep 0.5
done
# the device's storage (the app's files, shared storage) stays in stubs/AndroidHost/bin/device between sessions
DEVICE="$PWD/stubs/AndroidHost/bin/device"
HOME="$DEVICE" ANDROID_DEVICE_ROOT="$DEVICE/sdcard" dotnet stubs/AndroidHost/bin/start/AndroidHost.dll LorneRo.Andriod/AndroidManifest.xml
