#!/bin/sh
# Stand-in for the MC-5jr foot controller (a device, not rebuilt here): "read settings"
# writes the device's memory to temp.hex in the working directory. The memory is the file
# device_memory.hex beside this script; it starts as a copy of the factory dump default.hex.
here=$(dirname "$0")
[ -f "$here/device_memory.hex" ] || cp "$here/default.hex" "$here/device_memory.hex"
cp "$here/device_memory.hex" temp.hex
