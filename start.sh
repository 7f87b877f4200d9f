#!/usr/bin/env bash
# Builds, starts the portal replacement (stubs/docportal) on 127.0.0.1 and the program under Mono,
# with the program's settings pointed at this machine. Files named as arguments go to the program.
set -euo pipefail
cd "$(dirname "$0")"
RUN=${WELNOZO_RUN:-/tmp/welnozo}
PORT=${WELNOZO_PORT:-8787}
dotnet build WELNOZOCapture.sln -nologo -v q
mkdir -p "$RUN/WELNOZO-HotFolder" "$RUN/scanners/Scanner 1" "$RUN/webcam"
[ -d "$RUN/dados" ] || cp -r stubs/docportal/dados "$RUN/dados"
BIN=WELNOZOCapture/bin/Debug/net48
sed -i -e "/name=\"ExternalBaseURL\"/{n;s#<value>.*</value>#<value>http://127.0.0.1:$PORT/</value>#}" \
       -e "/name=\"DirWelnozo\"/{n;s#<value>.*</value>#<value>$RUN/</value>#}" "$BIN/WELNOZOCapture.exe.config"
mono stubs/docportal/bin/Debug/net48/docportal.exe "$PORT" "$RUN/dados" &
PORTAL=$!
trap 'kill $PORTAL' EXIT
export LANG=pt_BR.UTF-8 MONO_IOMAP=all WELNOZO_SCANNERS="$RUN/scanners" WELNOZO_WEBCAM="$RUN/webcam"
if [ -n "${DISPLAY:-}" ]; then mono "$BIN/WELNOZOCapture.exe" "$@"
else xvfb-run -a -s "-screen 0 1366x768x24" mono "$BIN/WELNOZOCapture.exe" "$@"; fi
