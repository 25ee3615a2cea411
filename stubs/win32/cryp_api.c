/* Cryp_Api.dll stand-in (see win32.h): the tax USB key's API. As the Cryp_Ctl control stand-in, every
   call succeeds (0) and gives an empty result; there is no key. */
#include "win32.h"

WINAPI_STUB int Crypt_Initialize(void) { return 0; }
WINAPI_STUB int Crypt_InitDevice(void) { return 0; }
WINAPI_STUB int Crypt_CheckUsbKey(void) { return 0; }
WINAPI_STUB void Crypt_OpenDevice(void *provider, void *container, int provType, void *password) { }
WINAPI_STUB void Crypt_CloseDevice(void) { }
WINAPI_STUB const char *Crypt_GetErrorMsg(void) { return ""; }
WINAPI_STUB const char *Crypt_ClientHello(int flags) { return ""; }
