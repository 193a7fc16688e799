# Builds everything into bin/ with Debian's Mono; `make test` runs the tests under Xvfb, `make run` starts the program.
all:
	xbuild /nologo /verbosity:minimal TryGdiPlus.sln
	gcc -shared -fPIC -O2 -o bin/libUser32.so stubs/User32/User32.c -lXcursor -lX11

test: all
	XDG_DATA_HOME=$$(mktemp -d) xvfb-run -a -s "-screen 0 1280x1024x24" nunit-console -nologo -noshadow bin/TryGdiPlus.Tests.dll

run: all
	mono bin/TryGdiPlus.exe

.PHONY: all test run
