#!/usr/bin/env bash
# Starts the host with what its jobs need on this machine: a fresh copy of the data folder (or the one
# ELECTRON_USER_DATA names), PostgreSQL's identity store, RabbitMQ, and the cloud, connector and printer
# stand-ins, all on loopback. Ctrl-C or SIGTERM stops the host, then the stand-ins.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Aura.slnx -v q -nologo >/dev/null
.ci/servers

export ELECTRON_USER_DATA=${ELECTRON_USER_DATA:-$(mktemp -d)}
[ -e "$ELECTRON_USER_DATA/Database/Monolith.db" ] || cp -r 015_AuraMonolithAPI/UserData/. "$ELECTRON_USER_DATA"
echo "Data folder: $ELECTRON_USER_DATA"

# The identity store, made from its schema where it is missing, and the key the local sign-in signs with.
export PGPASSWORD=postgres ConnectionStrings__IdentityDBConnect="Host=127.0.0.1;Database=aura_identity;Username=postgres;Password=postgres"
if ! psql -h 127.0.0.1 -U postgres -tAc "SELECT 1 FROM pg_database WHERE datname = 'aura_identity'" | grep -q 1; then
  createdb -h 127.0.0.1 -U postgres aura_identity
  psql -q -h 127.0.0.1 -U postgres -d aura_identity -v ON_ERROR_STOP=1 -f 016_Aura/Identity.sql >/dev/null
fi
export AuthenticationSettings__KeySource=ABSOLUTE_PATH AuthenticationSettings__PrivateKeyPath="$ELECTRON_USER_DATA/identity-key.pem"
[ -e "$AuthenticationSettings__PrivateKeyPath" ] || openssl genrsa -out "$AuthenticationSettings__PrivateKeyPath" 2048 2>/dev/null

export MessageBusSettings__Host=127.0.0.1 CONNECT_SERVICE_URL=http://127.0.0.1:5190 NetworkDiscovery__SsdpEndpoint=127.0.0.1:1900
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
dotnet stubs/CloudService/bin/Debug/net10.0/CloudService.dll "$CONNECT_SERVICE_URL" &
dotnet stubs/PrinterConnector/bin/Debug/net10.0/PrinterConnector.dll 127.0.0.1 &
dotnet stubs/Printer/bin/Debug/net10.0/Printer.StandIn.dll 1900 7125 &
dotnet 015_AuraMonolithAPI/bin/Debug/net10.0/Aura.Monolith.API.dll --urls http://127.0.0.1:5080 --contentRoot "$PWD/015_AuraMonolithAPI" &
host=$!
trap 'kill -TERM $host' TERM INT
# A signal ends the first wait; the second waits for the host to stop.
wait $host || wait $host
