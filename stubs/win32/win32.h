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
