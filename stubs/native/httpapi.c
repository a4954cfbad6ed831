/* Stand-in for Windows' httpapi.dll, built as libhttpapi.so for Mono: HttpInitialize and
 * HttpTerminate only keep which parts (such as HTTP_INITIALIZE_CONFIG) are open. No HTTP server. */
#include <stdint.h>

#define NO_ERROR 0
#define ERROR_INVALID_PARAMETER 87

typedef struct {
    uint16_t HttpApiMajorVersion;
    uint16_t HttpApiMinorVersion;
} HTTPAPI_VERSION;

static uint32_t openFlags;

uint32_t HttpInitialize(HTTPAPI_VERSION version, uint32_t flags, void *pReserved)
{
    (void)version;
    (void)pReserved;
    openFlags |= flags;
    return NO_ERROR;
}

uint32_t HttpTerminate(uint32_t flags, void *pReserved)
{
    (void)pReserved;
    if ((openFlags & flags) != flags)
        return ERROR_INVALID_PARAMETER;
    openFlags &= ~flags;
    return NO_ERROR;
}
