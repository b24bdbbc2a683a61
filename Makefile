export PATH := $(CURDIR)/stubs:$(PATH)
export LD_LIBRARY_PATH := $(CURDIR)/stubs

stubs/libKERNEL32.DLL.so: stubs/kernel32.cpp
	g++ -shared -fPIC -o $@ $<

test: stubs/libKERNEL32.DLL.so
	dotnet test tests

run: stubs/libKERNEL32.DLL.so
	dotnet run example/Example.cs

.PHONY: test run
