#!/bin/bash
# Builds Uninstall and uninstalls through the Windows Installer stand-ins
cd "$(dirname "$0")/.."
dotnet build src || exit 1
export MSI_PRODUCTS=$(mktemp)
upgrade={11111111-1111-1111-1111-111111111111}
other={22222222-2222-2222-2222-222222222222}
passed=0
failed=0
check()
{
    if [ "$(cat "$MSI_PRODUCTS")" = "$2" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
printf '%s\n' "$upgrade {AAAAAAAA-1111-1111-1111-111111111111}" "$other {BBBBBBBB-2222-2222-2222-222222222222}" "$upgrade {CCCCCCCC-1111-1111-1111-111111111111}" > "$MSI_PRODUCTS"
left=$(head -2 "$MSI_PRODUCTS")
stubs/run "$upgrade"
check "removes the product listed last under the upgrade code" "$left"
started=$(stubs/run {33333333-3333-3333-3333-333333333333} 2>&1)
check "an upgrade code with no product starts no uninstall" "$left$started"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
