#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Mono (see README.md).
set -euo pipefail
cd "$(dirname "$0")"

dotnet build SmartConnect.sln -c Release -nologo -v q

packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
status=0
MONO_IOMAP=all mono "$runner" tests/SmartConnect.Tests/bin/Release/net48/SmartConnect.Tests.dll -noshadow -xml tests/results.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/results.xml").getroot().find("assembly")
print(f"tests: {a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
exit $status
