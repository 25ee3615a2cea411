/* EportCrypto.dll stand-in (see win32.h): the China E-port card's decryption. There is no card, so
   nothing is decrypted: the result is an empty string. */
#include "win32.h"

WINAPI_STUB const char *dataDecrypt2(const char *password, const char *xml) { return ""; }
