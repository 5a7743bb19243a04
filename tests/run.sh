#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono (Windows Forms tests need a display: xvfb-run).
# Usage, from the project's root: bash tests/run.sh
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build PhotoLab.sln -c Release -nologo -v q
export MONO_IOMAP=all
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
dll=tests/bin/Release/net48/Tests.dll
bash tests/Tools/ftp-server.sh start
set +e
xvfb-run -a mono "$runner" "$dll" -noshadow -parallel none -xml tests/bin/results.xml | tee tests/bin/results.txt
rc=${PIPESTATUS[0]}
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
r = ET.parse("tests/bin/results.xml").getroot()
t = lambda k: sum(int(a.get(k, 0)) for a in r.iter("assembly"))
line = f"{t('passed')} passed, {t('failed') + t('errors')} failed, {t('skipped')} skipped"
print(line)
open("tests/bin/summary.txt", "w").write(line + "\n")
PY
exit $rc
