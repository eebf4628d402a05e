#!/bin/bash
# Starts ProComm under Mono. Start the gateway stand-in first (stubs/gateway/run.sh) so that the
# shim is built and the port is listed in the same MONO_REGISTRY_PATH.
set -e
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
dotnet build "$here/src/ProComm.csproj" -nologo -v q -clp:NoSummary >&2
export MONO_IOMAP=all
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-/tmp/procomm-registry}"
export LD_PRELOAD="$here/stubs/gateway/bin/ptyshim.so"
exec mono "$here/src/bin/Debug/net48/ProComm.exe" "$@"
