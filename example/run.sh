#!/bin/bash
# Runs the example: builds it and the update-server stand-in, starts the stand-in over sample/,
# runs the example (under Xvfb where there is no display) and stops the stand-in when it ends.
# Usage: bash example/run.sh CULTURE VERSION [EDITIONCLASS]
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo Example.csproj
dotnet build -v q -nologo ../stubs/UpdateServer/UpdateServer.csproj
mono ../stubs/UpdateServer/bin/Debug/net48/UpdateServer.exe http://localhost:8731/FileService sample > server.log &
trap "kill $!" EXIT
until grep -q "Update server at" server.log; do sleep 0.2; done
if [ -n "$DISPLAY" ]; then
  mono bin/Debug/net48/Example.exe "$@"
else
  xvfb-run -a -s "-screen 0 1024x768x24" mono bin/Debug/net48/Example.exe "$@"
fi
