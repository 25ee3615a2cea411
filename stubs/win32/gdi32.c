/* gdi32.dll stand-in (see win32.h): regions and device contexts are bare numbered handles; nothing is drawn. */
#include "win32.h"

static int next_handle = 0x100;

WINAPI_STUB int CreateRectRgn(int x1, int y1, int x2, int y2) { return next_handle++; }
WINAPI_STUB HANDLE CreateCompatibleDC(HANDLE hdc) { return next_handle++; }
WINAPI_STUB HANDLE CreateCompatibleBitmap(HANDLE hdc, int width, int height) { return next_handle++; }
WINAPI_STUB HANDLE SelectObject(HANDLE hdc, HANDLE obj) { return 0; }
WINAPI_STUB int BitBlt(HANDLE dest, int x, int y, int w, int h, HANDLE src, int sx, int sy, int rop) { return 1; }
WINAPI_STUB int DeleteDC(HANDLE hdc) { return 1; }
WINAPI_STUB int DeleteObject(HANDLE obj) { return 1; }
