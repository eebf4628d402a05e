#!/bin/bash
# Stand-in for the USB gateway (ESP3) and its EnOcean devices, used to run the program on a machine
# without them. Builds the ioctl shim and the stand-in when needed, then runs the stand-in under mono.
# Usage: run.sh [--devices FILE] [--base-id XXXXXXXX] [--chip-id XXXXXXXX]
# Run the program with LD_PRELOAD=<this folder>/bin/ptyshim.so and the same MONO_REGISTRY_PATH.
set -e
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
mkdir -p "$here/bin"

shim="$here/bin/ptyshim.so"
exe="$here/bin/Debug/net48/Gateway.exe"
# One build at a time when several stand-ins start together.
(
    flock 9
    if [ ! -f "$shim" ] || [ "$here/ptyshim.c" -nt "$shim" ]; then
        gcc -shared -fPIC -O2 -Wall -o "$shim" "$here/ptyshim.c" -ldl
    fi
    stale=no
    for f in "$here/Gateway.csproj" "$here"/*.cs; do
        if [ ! -f "$exe" ] || [ "$f" -nt "$exe" ]; then stale=yes; fi
    done
    if [ "$stale" = yes ]; then
        # Build messages are shown only on failure, on stderr: the first line on stdout is PORT.
        if ! log="$(dotnet build "$here/Gateway.csproj" -nologo -v q 2>&1)"; then
            echo "$log" >&2
            exit 1
        fi
        touch "$exe"
    fi
) 9>"$here/bin/.build-lock"

export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-/tmp/procomm-registry}"
mkdir -p "$MONO_REGISTRY_PATH"
exec mono "$exe" --devices "$here/devices.txt" "$@"
