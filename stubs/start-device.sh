#!/bin/bash
# Stand-in for a BT8000 on a serial line, for trying the tool where no device exists: builds the
# modem-line library (modemlines.c), makes a serial line with socat whose tool end is linked as
# the port (first argument, default /dev/ttyUSB0), and runs the device stand-in (BT8000Device)
# on the other end. At the end of each import it writes its flash image to the second argument
# (default stubs/flash.bin). Ctrl-C stops both.
set -e
port=${1:-/dev/ttyUSB0}
stubs=$(cd "$(dirname "$0")" && pwd)
image=$(realpath -m "${2:-$stubs/flash.bin}")
device_end=$(mktemp -u /tmp/bt8000-device.XXXXXX)
gcc -shared -fPIC -o "$stubs/modemlines.so" "$stubs/modemlines.c" -ldl
dotnet build "$stubs/BT8000Device" -v q -nologo
socat pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$device_end" &
trap "kill $!" EXIT
while [ ! -e "$device_end" ]; do sleep 0.1; done
LD_PRELOAD="$stubs/modemlines.so" mono "$stubs/BT8000Device/bin/Debug/net48/BT8000Device.exe" "$device_end" "$image"
