#!/usr/bin/env bash
# Installs from Debian what the build, the programs and the tests need (run as root).
set -euo pipefail
pkgs="mono-complete xvfb xauth libgdiplus fonts-wqy-microhei libsqlite3-0 gcc"
if ! dpkg -s $pkgs >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $pkgs
fi
