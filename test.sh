#!/usr/bin/env bash
# Builds the stand-ins, then builds everything and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/build.sh
export LD_LIBRARY_PATH="$PWD/stubs/out${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" WINTRUST_CAFILE="$PWD/stubs/out/ca.crt"
dotnet test AccountRight.UpdateServices.slnx
