#!/bin/sh
# Stand-in for the MC-5jr foot controller (a device, not rebuilt here): "write settings"
# stores temp.hex from the working directory as the device's memory, device_memory.hex
# beside this script.
cp temp.hex "$(dirname "$0")/device_memory.hex"
