/* Stand-in for gdi32.dll (see README, stubs/): the GDI calls the CCWin skin library makes (NativeMethods, SetPixel).
   Mono maps gdi32.dll to libgdiplus, so CCWin.dll.config maps it here. There is no GDI device on this machine:
   DCs and bitmaps are dummy handles, blits and pixels succeed without effect. */
#include "win32.h"

static int fake_object;

WINAPI HDC CreateDCA(const char *driver, const char *device, const char *output, const void *mode) { return &fake_object; }
WINAPI HDC CreateCompatibleDC(HDC hdc) { return &fake_object; }
WINAPI HGDIOBJ CreateCompatibleBitmap(HDC hdc, int width, int height) { return &fake_object; }
WINAPI HGDIOBJ SelectObject(HDC hdc, HGDIOBJ obj) { return &fake_object; }
WINAPI BOOL DeleteObject(HGDIOBJ obj) { return 1; }
WINAPI BOOL DeleteDC(HDC hdc) { return 1; }
WINAPI BOOL BitBlt(HDC dst, int x, int y, int width, int height, HDC src, int sx, int sy, DWORD rop) { return 1; }
WINAPI int ExcludeClipRect(HDC hdc, int left, int top, int right, int bottom) { return 2; /* SIMPLEREGION */ }
WINAPI DWORD SetPixel(HDC hdc, int x, int y, DWORD color) { return color; }
