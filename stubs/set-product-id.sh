#!/usr/bin/env bash
# Stand-in for the DigitalProductId that Windows keeps in its registry: writes the binary value
# under HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion into Mono's registry.
# Usage: stubs/set-product-id.sh [HEX]  (HEX: the value's bytes; default: a sample 164-byte value)
set -euo pipefail
sample="A4000000030000003132333435"      # size 164, version 3, "12345"
sample+=$(printf '0%.0s' {1..78})          # zeros up to byte 52
sample+="3E5A2F8C91D4076BE2381DA9C7451F"   # bytes 52..66, the encoded key
sample+=$(printf '0%.0s' {1..194})         # zeros up to byte 163
hex=${1:-$sample}
csharp -e "var h = \"$hex\"; Microsoft.Win32.Registry.SetValue(@\"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\", \"DigitalProductId\", Enumerable.Range(0, h.Length / 2).Select(i => Convert.ToByte(h.Substring(2 * i, 2), 16)).ToArray(), Microsoft.Win32.RegistryValueKind.Binary);"
