/* Stand-in for the Windows API on this machine (see README, stubs/): the types the Windows headers name, as plain C.
   Each <name>.c here builds into lib<name>.so, which Mono loads for DllImport("<name>.dll"). */
#include <stdint.h>
#include <string.h>

typedef int BOOL;
typedef int32_t LONG;
typedef uint32_t DWORD, UINT;
typedef uint16_t WORD, WCHAR;
typedef uint8_t BYTE;
typedef void *HANDLE, *HWND, *HDC, *HGDIOBJ, *LPVOID;
typedef intptr_t LPARAM, LRESULT;
typedef uintptr_t WPARAM;
typedef struct { LONG left, top, right, bottom; } RECT;
typedef struct { LONG x, y; } POINT;

#define WINAPI __attribute__((visibility("default")))

/* A device (\\.\LPT1, LPT1) or printer queue name -> the file of that name in the folder $WIN32_DEVICE_DIR (default ./devices). */
#include <stdio.h>
#include <stdlib.h>
static inline const char *device_path(const char *name, char *buf, size_t size)
{
    const char *dir = getenv("WIN32_DEVICE_DIR");
    if (strncmp(name, "\\\\.\\", 4) == 0) name += 4;
    snprintf(buf, size, "%s/%s", dir && *dir ? dir : "devices", name);
    return buf;
}
