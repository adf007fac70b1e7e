#!/usr/bin/env bash
# 安装运行所需的 Debian 包: Mono (含 ASP.NET), fastcgi-mono-server4, nginx, 图表的中文字体; 构建与测试用 dotnet SDK 另需已装好
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
$SUDO apt-get update -q
$SUDO apt-get install -y -q --no-install-recommends mono-complete mono-fastcgi-server4 nginx-light curl ca-certificates fonts-wqy-microhei
