/* kernel32.dll stand-in (see win32.h): no other process can be opened, so its memory is never reached. */
#include "win32.h"

WINAPI_STUB HANDLE OpenProcess(int access, int inherit, int pid) { return 0; }
WINAPI_STUB int CloseHandle(HANDLE handle) { return 0; }
WINAPI_STUB HANDLE VirtualAllocEx(HANDLE process, HANDLE address, int size, int type, int protect) { return 0; }
WINAPI_STUB int VirtualFreeEx(HANDLE process, HANDLE address, int size, int type) { return 0; }
WINAPI_STUB int ReadProcessMemory(HANDLE process, HANDLE address, void *buffer, int size, int *read) { if (read) *read = 0; return 0; }
WINAPI_STUB int WriteProcessMemory(HANDLE process, HANDLE address, void *buffer, int size, int *written) { if (written) *written = 0; return 0; }
