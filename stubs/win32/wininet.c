/* wininet.dll stand-in (see win32.h): the browser's cookie store. There is none here: no cookie is
   found and none is kept. */
#include "win32.h"

WINAPI_STUB int InternetGetCookieEx(const char *url, const char *name, char *data, int *size, int flags, void *reserved) { return 0; }
WINAPI_STUB int InternetSetCookie(const char *url, const char *name, const char *data) { return 0; }
