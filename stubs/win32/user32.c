/* user32.dll stand-in (see win32.h): no windows, no focus, no messages; calls succeed or find nothing. */
#include <string.h>
#include "win32.h"

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;

WINAPI_STUB int GetWindowRect(HANDLE hwnd, RECT *rect) { if (rect) memset(rect, 0, sizeof *rect); return 0; }
WINAPI_STUB int SetWindowRgn(HANDLE hwnd, HANDLE rgn, int redraw) { return 1; }
WINAPI_STUB HANDLE GetFocus(void) { return 0; }
WINAPI_STUB HANDLE SetFocus(HANDLE hwnd) { return 0; }
WINAPI_STUB HANDLE SetCapture(HANDLE hwnd) { return 0; }
WINAPI_STUB int ReleaseCapture(void) { return 1; }
WINAPI_STUB intptr_t SendMessage(HANDLE hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }
WINAPI_STUB intptr_t SendMessageA(HANDLE hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }
WINAPI_STUB int PostMessage(HANDLE hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }
WINAPI_STUB HANDLE GetDesktopWindow(void) { return 0; }
WINAPI_STUB HANDLE GetWindowDC(HANDLE hwnd) { return 0; }
WINAPI_STUB int ReleaseDC(HANDLE hwnd, HANDLE hdc) { return 0; }
WINAPI_STUB int ClientToScreen(HANDLE hwnd, POINT *point) { return 0; }
WINAPI_STUB int EnumWindows(void *callback, intptr_t lparam) { return 1; }
WINAPI_STUB int EnumChildWindows(HANDLE parent, void *callback, intptr_t lparam) { return 1; }
WINAPI_STUB HANDLE FindWindow(const char *cls, const char *title) { return 0; }
WINAPI_STUB HANDLE FindWindowEx(HANDLE parent, HANDLE after, const char *cls, const char *title) { return 0; }
WINAPI_STUB int GetClassName(HANDLE hwnd, char *buf, int max) { return 0; }
WINAPI_STUB int GetWindowText(HANDLE hwnd, char *buf, int max) { return 0; }
WINAPI_STUB int GetWindowTextLength(HANDLE hwnd) { return 0; }
WINAPI_STUB int SetWindowText(HANDLE hwnd, const char *text) { return 0; }
WINAPI_STUB int GetDlgCtrlID(HANDLE hwnd) { return 0; }
WINAPI_STUB HANDLE GetDlgItem(HANDLE hwnd, int id) { return 0; }
WINAPI_STUB HANDLE GetParent(HANDLE hwnd) { return 0; }
WINAPI_STUB HANDLE GetWindow(HANDLE hwnd, int cmd) { return 0; }
WINAPI_STUB int GetWindowThreadProcessId(HANDLE hwnd, int *pid) { if (pid) *pid = 0; return 0; }
WINAPI_STUB int IsWindowEnabled(HANDLE hwnd) { return 0; }
WINAPI_STUB int IsWindowVisible(HANDLE hwnd) { return 0; }
WINAPI_STUB int ShowWindow(HANDLE hwnd, int cmd) { return 0; }
WINAPI_STUB int ShowWindowAsync(HANDLE hwnd, int cmd) { return 0; }
WINAPI_STUB int SetForegroundWindow(HANDLE hwnd) { return 0; }
WINAPI_STUB int SetCursorPos(int x, int y) { return 1; }
WINAPI_STUB int mouse_event(int flags, int dx, int dy, int buttons, int extra) { return 0; }
