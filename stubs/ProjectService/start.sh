#!/bin/sh
# Stand-in for the project exchange server: builds it and serves Service1.asmx on 127.0.0.1:8090 (Host.cs)
# Data: App_Data/ (web.config DataDir); registered users: App_Data/users.txt.
cd "$(dirname "$0")" && dotnet build -v q -nologo && exec mono bin/ProjectService.exe . "http://127.0.0.1:${PORT:-8090}/"
