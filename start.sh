#!/usr/bin/env bash
# Starts the ESPORT web service: builds the solution if needed, makes sure PostgreSQL runs with the
# database loaded, starts the stand-ins of stubs/ (messaging, payment gateways) in the background and
# the IIS stand-in over web/ESPORT.Web on http://127.0.0.1:$PORT/ (8080 unless PORT says otherwise).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
PORT="${PORT:-8080}"
WEB=web/ESPORT.Web
LOGS="${LOGS:-$WEB/App_Data/Logs}"

# Build when the web application's bin/ is missing or a source file is newer than it.
if [ ! -f "$WEB/bin/ESPORT.Web.dll" ] || [ -n "$(find . -path ./.git -prune -o \( -name '*.cs' -o -name '*.csproj' -o -name '*.resx' \) \
     -not -path '*/obj/*' -not -path '*/bin/*' -newer "$WEB/bin/ESPORT.Web.dll" -print -quit)" ]; then
  dotnet build ESPORT.sln -nologo -clp:NoSummary
fi

# PostgreSQL: start the cluster if it is down; create and load the database unless it is there.
if ! pg_lsclusters -h | grep -q online; then
  pg_ctlcluster "$(pg_lsclusters -h | awk 'NR==1{print $1}')" main start
fi
if ! PGPASSWORD=esport psql -h 127.0.0.1 -U esport -d esport -qtAc 'select 1' >/dev/null 2>&1; then
  bash db/setup.sh
fi

# The outside services' stand-ins, on the loopback addresses of their configuration.
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT INT TERM
for stub in eComService PaymentGateways; do
  exe="$(ls stubs/$stub/bin/*/net48/$stub.exe | head -1)"
  mono "$exe" >"$LOGS/$stub.log" 2>&1 &
  pids+=($!)
done

echo "ESPORT on http://127.0.0.1:$PORT/"
mono "$WEB/bin/IISHost.exe" "$WEB" "http://127.0.0.1:$PORT/" &
pids+=($!)
wait "${pids[-1]}"
