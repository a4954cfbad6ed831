/* Stand-in for Windows' shell32.dll, built as libshell32.so for Mono: only SHGetFileInfo, whose
 * SHGFI_DISPLAYNAME answers the path's last segment. Not the real shell. */
#include <stdint.h>
#include <string.h>

#define SHGFI_DISPLAYNAME 0x200

typedef struct {
    void *hIcon;
    int iIcon;
    uint32_t dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

uintptr_t SHGetFileInfo(const char *pszPath, uint32_t dwFileAttributes, SHFILEINFO *psfi, uint32_t cbFileInfo, uint32_t uFlags)
{
    const char *start = pszPath, *p;
    size_t length = strlen(pszPath);
    (void)dwFileAttributes;
    (void)cbFileInfo;
    memset(psfi, 0, sizeof *psfi);
    if (!(uFlags & SHGFI_DISPLAYNAME))
        return 0;
    /* Trailing separators ("C:\") belong to no segment. */
    while (length > 0 && (pszPath[length - 1] == '\\' || pszPath[length - 1] == '/'))
        length--;
    for (p = pszPath; p < pszPath + length; p++)
        if (*p == '\\' || *p == '/')
            start = p + 1;
    length -= start - pszPath;
    if (length >= sizeof psfi->szDisplayName)
        length = sizeof psfi->szDisplayName - 1;
    memcpy(psfi->szDisplayName, start, length);
    return 1;
}
