/* Windows API stand-in for Mono on Linux (not Windows' code): plain functions with the names and
   arguments the suite's P/Invokes use, so the code runs past them. Handles are intptr_t, BOOL is
   int. Built by Win32.targets into libwin32stub.so; win32.dll.config maps the Windows DLL names to
   it. To add a function, add it to the DLL's .c file; to add a DLL, add a .c file and its dllmap. */
#include <stdint.h>
#define WINAPI_STUB __attribute__((visibility("default")))
typedef intptr_t HANDLE;
