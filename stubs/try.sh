#!/usr/bin/env bash
# One full try of DorneVia on this machine (Linux, Mono): builds the launcher and the stand-ins in stubs/,
# starts the stand-in patch server and the launcher against it. Under Xvfb where there is no display.
#     bash stubs/try.sh [PORT]
set -euo pipefail
stubs=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
src=$(cd "$stubs/../src" && pwd)
out="$src/bin/Debug/net48"
patch="$src/bin/try-patch"

dotnet build "$src/DorneVia.csproj"

# The patch folder: the stand-in client and a few small TREs, one of them a mod
mkdir -p "$patch" "$out/Utinni"
mcs -out:"$patch/SWGEmu.exe" "$stubs/StandIn.cs"
for tre in patch_00 patch_01 mod_sounds; do echo "$tre contents" > "$patch/$tre.tre"; done
mcs -out:"$out/Utinni/Launcher.exe" "$stubs/StandIn.cs"
gcc -shared -fPIC -o "$out/user32.dll" "$stubs/user32.c"

python3 "$stubs/patch_server.py" "$patch" "$port" &
server=$!
trap 'kill $server' EXIT
sed -i "s#^manifestAddress=.*#manifestAddress=http://127.0.0.1:$port/manifest.xml#" "$out/config.ini"

echo "Install asks for an existing SWG executable: pick $patch/SWGEmu.exe"
cd "$out"
# Mono, unlike Windows, doesn't look for the program in the working directory that ProcessStartInfo names
export PATH="$out/Client:$out/Utinni:$PATH"
# and takes from PATH only files with the execute bit, which a downloaded client lacks
( while kill -0 $$ 2>/dev/null; do chmod +x Client/SWGEmu.exe 2>/dev/null || true; sleep 1; done ) &
if [ -n "${DISPLAY:-}" ]; then mono DorneVia.exe; else xvfb-run -a mono DorneVia.exe; fi
