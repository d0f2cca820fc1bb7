# `make test` builds everything and runs the tests; `make run` starts the installer on the stand-ins of stubs/ (see README.md).
PORT = 8642
export LD_LIBRARY_PATH := $(CURDIR)/stubs
export http_proxy := http://127.0.0.1:$(PORT)

build: stubs/libusbit32.so
	xbuild /nologo /v:q src/installer.csproj

stubs/libusbit32.so: stubs/usbit32.c
	gcc -shared -fPIC -O2 -o $@ $< -lz

run/www/installer.img.gz:
	mkdir -p run/www run/drives
	seq 1 100000 | gzip > $@

# Now and then Mono cannot open the new Xvfb display at its start: the tests then run once more.
test: build run/www/installer.img.gz
	xbuild /nologo /v:q tests/installer.tests.csproj
	python3 stubs/download-server.py $(PORT) run/www & server=$$!; \
	for try in 1 2; do \
		xvfb-run -a nunit-console -nologo tests/bin/installer.tests.dll; status=$$?; \
		grep -q "Could not open display" TestResult.xml || break; \
	done; \
	kill $$server; exit $$status

run: build run/www/installer.img.gz
	[ -e run/drives/sdcard.img ] || truncate -s 8M run/drives/sdcard.img
	python3 stubs/download-server.py $(PORT) run/www & server=$$!; \
	cd run && USBIT32_DRIVES=$(CURDIR)/run/drives mono ../src/bin/installer.exe; kill $$server

.PHONY: build test run
