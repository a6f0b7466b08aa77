#!/usr/bin/env bash
cd "$(dirname "$0")/.." && dotnet build src -v q || exit 1
run="timeout 20 dotnet src/bin/Debug/net10.0/Manager.dll"
pass=0 fail=0 out=$(mktemp)
check() { "${@:2}" && ((++pass)) || { ((++fail)); echo "FAIL: $1"; }; }
up() { curl -so /dev/null --retry-connrefused --retry 9 localhost:8090; }
coproc $run >$out; up
check listing grep -qx src/ < <(curl -s localhost:8090/)
check sub-folder grep -qx Program.cs < <(curl -s localhost:8090/src/)
check 404 grep -q 404 < <(curl -si localhost:8090/none)
check start grep -qx '服务已启动. 输入 exit 退出.' $out
check one-copy grep -qx 已经运行了一个实例了。 <<< "$($run </dev/null)"
printf 'hello\nEXIT\n' >&${COPROC[1]}; wait $COPROC_PID
check stop test "$?$(tail -1 $out)" = 0服务已停止.
check end-of-input grep -qx 服务已停止. <<< "$($run </dev/null)"
python3 -m http.server 8090 &>/dev/null & server=$!; up
check start-failure grep -qx 服务启动失败！ <<< "$($run </dev/null)"
kill $server; rm $out
echo "$pass passed, $fail failed"; [ $fail = 0 ]
