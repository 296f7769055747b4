#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1:5080 and the client signed in with the given account
# (default: admin admin123 from stubs/ChannelServer/channel-data.json); under xvfb-run when no display is set.
cd "$(dirname "$0")"
[ -f 001_DRARELORChannel/bin/Debug/net48/DRARELOR.Channel.Client.exe ] || dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
mono stubs/ChannelServer/bin/Debug/net48/ChannelServer.exe 5080 &
server=$!
trap 'kill $server' EXIT
sleep 1
cd 001_DRARELORChannel/bin/Debug/net48
run=""; [ -z "$DISPLAY" ] && run="xvfb-run -a"
MONO_IOMAP=all $run mono DRARELOR.Channel.Client.exe "${1:-admin}" "${2:-admin123}"
