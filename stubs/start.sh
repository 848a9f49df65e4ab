#!/bin/sh
# Builds the editor and starts it with the stand-ins: the device scripts go into build/bin,
# the website stand-in serves on 127.0.0.1:8642 and the editor reaches it through http_proxy.
# The website stand-in stops when the editor ends.
set -e
cd "$(dirname "$0")/.."
xbuild /nologo /verbosity:quiet MC_editor.csproj
cp stubs/device/*.bat build/bin/
python3 stubs/website/server.py 8642 2>/dev/null &
server=$!
trap 'kill $server' EXIT
sleep 1
cd build
http_proxy=http://127.0.0.1:8642 mono MC_editor.exe
