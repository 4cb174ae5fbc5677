#!/usr/bin/env bash
# Starts BriviNor on Mono: builds it if needed, starts the stand-ins in stubs/, then runs it.
set -e
here=$(cd "$(dirname "$0")" && pwd)
exe="$here/src/bin/Debug/net48/brivinor.exe"
sites="$here/stubs/sites/bin/Debug/net48/sites.exe"
if [ ! -f "$exe" ] || [ ! -f "$sites" ] || [ -n "$(find "$here/src" "$here/stubs" -newer "$exe" \( -name '*.cs' -o -name '*.csproj' -o -name '*.resx' -o -name '*.tsv' \) -print -quit 2>/dev/null)" ]; then
  dotnet build "$here/brivinor.sln" -nologo -v q
fi
# Windows always has this key, which Utils.JITDebuggerActive opens; Mono's registry does not.
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/internet explorer/main"
# The forms' font, "Microsoft Sans Serif", drawn with Nimbus Sans (fonts-urw-base35), which Mono measures as the designer did.
export FONTCONFIG_FILE="$here/fonts.conf"
# The code joins paths with "\": Mono maps them in file calls.
export MONO_IOMAP=all
# The site stand-in, on this machine at the port of the setting BRIVINOR_SITES_PORT, is the HTTP proxy.
export BRIVINOR_SITES_PORT=${BRIVINOR_SITES_PORT:-18080}
mono "$sites" "$BRIVINOR_SITES_PORT" &
sites_pid=$!
trap 'kill $sites_pid 2>/dev/null' EXIT
for i in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$BRIVINOR_SITES_PORT") 2>/dev/null && break; sleep 0.1; done
export http_proxy="http://127.0.0.1:$BRIVINOR_SITES_PORT/"
# The browser engine stand-in that Mono's WebBrowser loads.
export MONO_BROWSER_ENGINE=webkit
export MONO_PATH="$here/stubs/mono-webkit/bin/Debug/net48${MONO_PATH:+:$MONO_PATH}"
mono "$exe" "$@"
