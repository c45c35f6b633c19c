#!/usr/bin/env bash
# Installs from Debian what the build, the tests and the programs need (a new machine has none of it).
set -e
PKGS="mono-devel libmono-system-windows-forms4.0-cil libmono-system-io-compression4.0-cil
  libmono-system-io-compression-filesystem4.0-cil libmono-system-runtime-serialization-formatters-soap4.0-cil
  xvfb xauth xdotool gcc make liblua5.1-0-dev libgdiplus imagemagick"
missing=""
for p in $PKGS; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y --no-install-recommends $missing
fi
