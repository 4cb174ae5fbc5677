#!/usr/bin/env bash
# Starts BriviNor on Mono: builds it if needed, then runs it with what Mono needs on Linux.
set -e
here=$(cd "$(dirname "$0")" && pwd)
exe="$here/src/bin/Debug/net48/brivinor.exe"
if [ ! -f "$exe" ] || [ -n "$(find "$here/src" "$here/stubs" -newer "$exe" \( -name '*.cs' -o -name '*.csproj' -o -name '*.resx' -o -name '*.tsv' \) -print -quit 2>/dev/null)" ]; then
  dotnet build "$here/brivinor.sln" -nologo -v q
fi
# Windows always has this key, which Utils.JITDebuggerActive opens; Mono's registry does not.
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/internet explorer/main"
# The code joins paths with "\": Mono maps them in file calls.
export MONO_IOMAP=all
exec mono "$exe" "$@"
