#!/usr/bin/env bash
# FPMS：安装、构建、启动和测试（用法见 README.md）
set -e
cd "$(dirname "$0")"
GEN=$PWD
export MONO_IOMAP=all
SHUJUKU_DUANKOU=14330
# 本次启动的进程号，测试结束时只结束这些进程
JinCheng=""

AnZhuang() {
	if ! command -v mono mcs resgen fastcgi-mono-server4 nginx xvfb-run >/dev/null; then
		apt-get update -q
		DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete mono-fastcgi-server4 nginx xvfb
	fi
}

GouJian() {
	dotnet build FPMS.slnx -nologo -v q
}

# 在没有桌面的机器上，窗体程序在 Xvfb 里运行
ZhuoMian() {
	if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a -s "-screen 0 1024x768x24" "$@"; fi
}

# 等到命令成功（最多 60 秒）
DengDai() {
	for i in $(seq 1 60); do
		if "$@"; then return 0; fi
		sleep 1
	done
	echo "没有等到：$*" >&2; return 1
}

ZaiTing() {
	(exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null
}

KongXian() {
	if ZaiTing $1; then echo "127.0.0.1:$1 已经有程序在用" >&2; exit 1; fi
}

QiDongShuJuKu() {
	KongXian $SHUJUKU_DUANKOU
	dotnet stubs/SqlServer/bin/SqlServer.dll $SHUJUKU_DUANKOU "$1" 001_Pritatia/ShuJuKu/FPMS.sql &
	JinCheng="$JinCheng $!"
	DengDai ZaiTing $SHUJUKU_DUANKOU
}

QiDongFuWu() {
	KongXian 9071; KongXian 8071
	(cd 001_Pritatia && exec fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:9071) &
	JinCheng="$JinCheng $!"
	(cd 001_Pritatia && exec nginx -p "$GEN/001_Pritatia/" -c nginx.conf) &
	JinCheng="$JinCheng $!"
	DengDai curl -sf -o /dev/null -m 5 "http://127.0.0.1:8071/XianFuWu.asmx?wsdl"
}

case "$1" in
	install) AnZhuang ;;
	build) GouJian ;;
	shujuku) QiDongShuJuKu "${2:-$GEN/fpms.db}"; wait ;;
	fuwu) QiDongFuWu; wait ;;
	xian) cd 002_Pritatia/bin && ZhuoMian mono FPMS_Xian.exe ;;
	xiang) cd 003_Pritatia/bin && ZhuoMian mono FPMS_Xiang.exe ;;
	test)
		AnZhuang
		GouJian
		trap 'kill $JinCheng 2>/dev/null; wait $JinCheng 2>/dev/null; true' EXIT
		CESHI=$(mktemp -d)
		QiDongShuJuKu "$CESHI/fpms.db"
		QiDongFuWu
		cd tests/bin
		set +e
		ZhuoMian mono xunit.console.exe FPMS.Tests.dll -appdomains denied -noshadow -parallel none | tee /tmp/fpms-test.log
		jieguo=${PIPESTATUS[0]}
		grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' /tmp/fpms-test.log | tail -1 \
			| awk -F'[:,] *' '{ printf "%d passed, %d failed\n", $2-$4-$6-$8, $4+$6 }'
		exit $jieguo ;;
	*) echo "用法: $0 install|build|shujuku|fuwu|xian|xiang|test" >&2; exit 2 ;;
esac
