/* Stand-in for user32.dll (see README, stubs/): the window calls the CCWin skin library makes (CCWin.Win32.NativeMethods).
   This machine has no Win32 windows: every call answers plainly (success, zero sizes, no window, no effect),
   so the skinned forms, the shadow window and the tooltip run under Mono; WinForms itself draws through X11. */
#include "win32.h"

typedef struct { LONG x, y; } SIZE_;
typedef struct { DWORD cbSize; RECT rcWindow, rcClient; DWORD dwStyle, dwExStyle, dwWindowStatus; UINT cxWindowBorders, cyWindowBorders; WORD atomWindowType, wCreatorVersion; } WINDOWINFO;
typedef struct { DWORD cbSize, flags; HANDLE hCursor; POINT ptScreenPos; } CURSORINFO;

/* window styles: no window keeps any */
WINAPI LONG SetWindowLong(HWND hwnd, int index, LONG value) { return 0; }
WINAPI LONG GetWindowLong(HWND hwnd, int index) { return 0; }

/* device contexts: GetDC, BeginPaint in user32.paint.c, GetWindowDC in user32.dc.c */
WINAPI BOOL ValidateRect(HWND hwnd, const RECT *rect) { return 1; }

/* layered windows: the shadow bitmap is accepted and not shown */
WINAPI BOOL UpdateLayeredWindow(HWND hwnd, HDC dst, POINT *pos, SIZE_ *size, HDC src, POINT *srcpos, DWORD key, void *blend, DWORD flags) { return 1; }

/* geometry: zero rectangles, no window under any point */
WINAPI BOOL GetWindowRect(HWND hwnd, RECT *rect) { memset(rect, 0, sizeof *rect); return 1; }
WINAPI BOOL GetClientRect(HWND hwnd, RECT *rect) { memset(rect, 0, sizeof *rect); return 1; }
WINAPI BOOL GetWindowInfo(HWND hwnd, WINDOWINFO *info) { DWORD size = info->cbSize; memset(info, 0, sizeof *info); info->cbSize = size; return 1; }
WINAPI HWND GetDesktopWindow(void) { return 0; }
WINAPI HWND ChildWindowFromPointEx(HWND parent, POINT pt, UINT flags) { return 0; }
WINAPI BOOL ScreenToClient(HWND hwnd, POINT *pt) { return 1; }
WINAPI BOOL IsWindowVisible(HWND hwnd) { return 0; }
WINAPI BOOL SetWindowPos(HWND hwnd, HWND after, int x, int y, int cx, int cy, UINT flags) { return 1; }
WINAPI BOOL RedrawWindow(HWND hwnd, const RECT *update, HANDLE region, UINT flags) { return 1; }
WINAPI BOOL PtInRect(const RECT *rect, POINT pt) { return pt.x >= rect->left && pt.x < rect->right && pt.y >= rect->top && pt.y < rect->bottom; }
WINAPI BOOL GetScrollBarInfo(HWND hwnd, LONG idObject, void *info) { return 0; }   /* no native scroll bar to skin */

/* cursor and keyboard: at the origin, hidden, no key down */
WINAPI BOOL GetCursorPos(POINT *pt) { pt->x = pt->y = 0; return 1; }
WINAPI BOOL GetCursorInfo(CURSORINFO *info) { DWORD size = info->cbSize; memset(info, 0, sizeof *info); info->cbSize = size; return 1; }
WINAPI short GetKeyState(int key) { return 0; }
