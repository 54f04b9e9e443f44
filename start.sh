#!/usr/bin/env bash
# Builds and starts the program from its own folder (MONO_IOMAP=all for its backslash paths),
# with the EarthRanger stand-in beside it, under Xvfb when there is no display. Arguments go to
# the program (e.g. "resetpass").
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/MelleNo.csproj -nologo -v q
cd bin
mkdir -p C:/MelleNo
export MONO_IOMAP=all
# The EarthRanger stand-in that appsettings.json and the ersettings files point at.
mono EarthRangerStandIn.exe 8765 local-token earthranger-data.json &
trap 'kill $! 2>/dev/null' EXIT
if [ -z "${DISPLAY:-}" ]; then x="xvfb-run -a -s -screen\ 0\ 1280x1024x24"; else x=""; fi
eval $x mono MelleNo.exe "$@"
