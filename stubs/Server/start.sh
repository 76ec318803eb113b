#!/usr/bin/env bash
# Starts the stand-in company server (stubs/Server, not the real server). Maps its name to this machine in
# /etc/hosts, builds and starts it, and has the machine trust the certificate it makes for that name
# (Debian ca-certificates; .NET on Linux reads the OpenSSL store). Run as root.
# Settings (environment): LORNERO_SERVER_NAME (lornero.devserver.example), LORNERO_SERVER_BIND (127.0.0.1;
# 0.0.0.0 to let other devices in), LORNERO_SERVER_HTTP_PORT (5080), LORNERO_SERVER_HTTPS_PORT (5443),
# LORNERO_SERVER_DATA (stubs/Server/data), LORNERO_SERVER_CERTS (its certificate's folder; the data folder),
# LORNERO_SERVER_LOOKUP_PORT (unset; 443 answers the app's magic-link lookup names, mapped here too). Other arguments go to the server, e.g. --LockoutVersion=9.9.9.
# The app's server setting is then "$LORNERO_SERVER_NAME:$LORNERO_SERVER_HTTP_PORT" (the bare name on port 80).
set -euo pipefail
cd "$(dirname "$0")"
NAME=${LORNERO_SERVER_NAME:-lornero.devserver.example}
BIND=${LORNERO_SERVER_BIND:-127.0.0.1}
HTTP_PORT=${LORNERO_SERVER_HTTP_PORT:-5080}
HTTPS_PORT=${LORNERO_SERVER_HTTPS_PORT:-5443}
DATA=${LORNERO_SERVER_DATA:-$PWD/data}
CERTS=${LORNERO_SERVER_CERTS:-$DATA}
# one trusted file per certificate folder, so that stand-ins started side by side (tests, a session) stay trusted
TRUSTED=/usr/local/share/ca-certificates/lornero-standin-$(echo "$CERTS" | md5sum | cut -c1-12).crt

LOOKUP_NAMES=${LORNERO_SERVER_LOOKUP_PORT:+app.au.fieldforms.example app.uk.fieldforms.example}
LOOKUP=${LORNERO_SERVER_LOOKUP_PORT:+--LookupPort=$LORNERO_SERVER_LOOKUP_PORT --LookupNames=${LOOKUP_NAMES// /,}}

for N in $NAME $LOOKUP_NAMES; do
    grep -qE "^[^#]*[[:space:]]$N([[:space:]]|\$)" /etc/hosts || echo "127.0.0.1 $N" >> /etc/hosts
done

dotnet build Server.csproj -nologo -v q -o bin/start
dotnet bin/start/LorneRo.StandInServer.dll --PublicName="$NAME" --Bind="$BIND" --HttpPort="$HTTP_PORT" \
    --HttpsPort="$HTTPS_PORT" --DataDir="$DATA" --CertDir="$CERTS" $LOOKUP "$@" &
PID=$!
trap 'kill $PID 2>/dev/null || true' INT TERM EXIT

until curl -sf "http://$NAME:$HTTP_PORT/signin.json" >/dev/null; do
    kill -0 $PID 2>/dev/null || { echo "the stand-in server did not start"; exit 1; }
    sleep 0.5
done
if ! cmp -s "$CERTS/standin-server.crt" "$TRUSTED"; then
    cp "$CERTS/standin-server.crt" "$TRUSTED"
    update-ca-certificates >/dev/null
fi
curl -sf "https://$NAME:$HTTPS_PORT/signin.json" >/dev/null && echo "https://$NAME:$HTTPS_PORT is trusted"
echo "Server setting for the app: $NAME$([ "$HTTP_PORT" = 80 ] || echo ":$HTTP_PORT"); magic links are written to $DATA/magic-links.txt"
wait $PID
