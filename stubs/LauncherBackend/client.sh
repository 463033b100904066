#!/bin/sh
# Stand-in for the game client, which is not in this repository (served in the client zip by stubs/LauncherBackend).
# Logs its arguments and LR_* environment to the --log-file, checks LR_ARCHIVE_PATH, then runs the client-core
# example against LR_STANDIN_GAME_SERVER (host:port; LR_STANDIN_CLIENT_CORE names its built .dll) or waits a while.
args="$*"
log=/dev/stderr
while [ $# -gt 0 ]; do
  [ "$1" = --log-file ] && log=$2 && shift
  shift
done
exec >>"$log" 2>&1
echo "stand-in client started $(date -u +%FT%TZ), arguments: $args"
env | grep '^LR_' | sort
if [ ! -f "$LR_ARCHIVE_PATH" ]; then
  echo "content archive not found: '$LR_ARCHIVE_PATH'"
  exit 3
fi
echo "content archive: $LR_ARCHIVE_PATH ($(wc -c <"$LR_ARCHIVE_PATH") bytes)"
if [ -n "$LR_STANDIN_GAME_SERVER" ]; then
  dotnet "${LR_STANDIN_CLIENT_CORE:?names the built ClientCoreExample.dll}" "${LR_STANDIN_GAME_SERVER%:*}" "${LR_STANDIN_GAME_SERVER##*:}"
  code=$?
  echo "client-core example exited with $code"
  exit $code
fi
sleep "${LR_STANDIN_CLIENT_SECONDS:-40}"
echo "stand-in client exits"
