#!/usr/bin/env bash
# Starts the SQL Server stand-in with the host's data, then the example. The address, port and login
# are settings: SERWER (this machine's loopback by default), PORT, LOGIN, HASLO.
set -euo pipefail
cd "$(dirname "$0")/../.."
SERWER=${SERWER:-127.0.0.1} PORT=${PORT:-14330} LOGIN=${LOGIN:-sa} HASLO=${HASLO:-Haslo_123}
dotnet build examples/Przyklad -v quiet -nologo
python3 stubs/sqlserver/serwer_sql.py --host "$SERWER" --port "$PORT" --login "$LOGIN" --password "$HASLO" \
  --script stubs/sqlserver/dane_gt.sql &
trap 'kill $!' EXIT
sleep 1
echo "Serwer: $SERWER,$PORT  Nazwa użytkownika: $LOGIN  Hasło: $HASLO"
mono examples/Przyklad/bin/Debug/net48/Przyklad.exe
