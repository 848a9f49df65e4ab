#!/bin/sh
# Stand-in for the MC-5jr foot controller (a device, not rebuilt here): "update firmware"
# takes the firmware's name without folder or extension, and stores the file <name>.hex of
# the program folder (the working directory) as the device's firmware, device_firmware.hex
# beside this script.
cp "$1.hex" "$(dirname "$0")/device_firmware.hex"
