#!/bin/sh
# Builds and starts the stand-in IP camera on 127.0.0.1 (port and user:password are optional).
# Give an IP camera in the program the address http://127.0.0.1:8090/video.mjpg (MJPEG) or
# http://127.0.0.1:8090/image.jpg (still image).
cd "$(dirname "$0")"
dotnet build -nologo -v q Camera.csproj && exec mono bin/Debug/net48/Camera.exe "$@"
