#!/usr/bin/env bash
# Builds the stand-ins into stubs/out (never committed): libwintrust.so, a throwaway test CA with a
# code-signing certificate, made anew at each run, and the installer stand-in signed with it as
# out/files/Setup.exe, the folder that the update service stand-in serves.
set -euo pipefail
cd "$(dirname "$0")"
rm -rf out && mkdir -p out/files
gcc -shared -fPIC -Wall -o out/libwintrust.so wintrust/wintrust.c
dotnet build Installer -nologo -v q -o out/installer
openssl req -x509 -newkey rsa:2048 -nodes -days 2 -subj "/CN=Updater Test CA" \
  -addext basicConstraints=critical,CA:TRUE -addext keyUsage=critical,keyCertSign,cRLSign \
  -keyout out/ca.key -out out/ca.crt 2>/dev/null
openssl req -newkey rsa:2048 -nodes -subj "/CN=Updater Test Signer" -keyout out/signer.key -out out/signer.csr 2>/dev/null
openssl x509 -req -days 2 -in out/signer.csr -CA out/ca.crt -CAkey out/ca.key -CAcreateserial -out out/signer.crt \
  -extfile <(printf 'basicConstraints=CA:FALSE\nkeyUsage=digitalSignature\nextendedKeyUsage=codeSigning\n') 2>/dev/null
osslsigncode sign -certs out/signer.crt -key out/signer.key -in out/installer/Installer.exe -out out/files/Setup.exe >/dev/null
