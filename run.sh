#!/usr/bin/env bash
# Builds, starts the quote-server stand-in on 127.0.0.1, then the program under Mono with
# http_proxy pointing at it, in this folder; the stand-in stops when the program ends.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q EasyTraderQuote.slnx
port=${QUOTE_SERVER_PORT:-8642}
mono stubs/QuoteServer/bin/Debug/net48/QuoteServer.exe "$port" stubs/QuoteServer/data &
server=$!
trap 'kill $server' EXIT
MONO_IOMAP=all http_proxy=http://127.0.0.1:$port mono src/bin/Debug/net48/EasyTraderQuote.exe
