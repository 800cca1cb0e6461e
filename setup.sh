#!/bin/sh
# 実行環境の準備: Mono・Xvfb・日本語フォント・CUPS と PDF プリンタ（Debian のパッケージ）
set -e
export DEBIAN_FRONTEND=noninteractive
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v cupsd >/dev/null \
	|| [ ! -d /usr/share/fonts/opentype/ipafont-gothic ] || [ ! -f /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd ]; then
	apt-get update
	apt-get install -y --no-install-recommends mono-complete xvfb xauth libgdiplus fonts-ipafont-gothic \
		cups printer-driver-cups-pdf
fi
# CUPS を起動し、PDF プリンタ（用紙 A4、出力先 /var/spool/cups-pdf/ANONYMOUS）を既定にする
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
i=0
until lpstat -r >/dev/null 2>&1 || [ $i -ge 30 ]; do sleep 1; i=$((i + 1)); done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -p PDF -o PageSize=A4 -o media=A4
lpadmin -d PDF
cupsenable PDF
cupsaccept PDF
