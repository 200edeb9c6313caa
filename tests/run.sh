#!/usr/bin/env bash
# Builds the solution, starts the stand-in server and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build DordaVik.sln -nologo -v q
export MONO_IOMAP=all
export INSU_SERVER_PORT=18080
/usr/bin/python3 stubs/InsuServer/server.py --reset > "${TMPDIR:-/tmp}/insu-server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/18080) 2>/dev/null && break; sleep 0.2; done
unset no_proxy NO_PROXY
export http_proxy=http://127.0.0.1:18080
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
xvfb-run -a mono "$runner" tests/bin/*/*.Tests.dll -noshadow -noappdomain -parallel none -xml tests/bin/results.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
r = ET.parse("tests/bin/results.xml").getroot()
a = lambda k: sum(int(x.get(k, 0)) for x in r.iter("assembly"))
print(f"{a('passed')} passed, {a('failed') + a('errors')} failed, {a('skipped')} skipped")
PY
exit $status
