/* Stand-in for user32.dll's window finding and window-text reading (FindWindow*, EnumWindows/EnumChildWindows, GetClassName,
   SendMessage as WM_GETTEXT* uses it) as WinAPI and NativeMethods call them: this machine has no Windows windows of other programs,
   so every search answers that there is no such window, and a window has no text. */
#include "win32.h"

typedef BOOL (*WNDENUMPROC)(HWND, LPARAM);

WINAPI HWND FindWindow(const void *className, const void *windowName)
{
    return NULL;
}

WINAPI HWND FindWindowEx(HWND parent, HWND childAfter, const void *className, const void *windowName)
{
    return NULL;
}

WINAPI BOOL EnumWindows(WNDENUMPROC proc, LPARAM lParam)
{
    return 1;
}

WINAPI BOOL EnumChildWindows(HWND parent, WNDENUMPROC proc, LPARAM lParam)
{
    return 1;
}

WINAPI int GetClassName(HWND hWnd, char *name, int maxCount)
{
    if (name && maxCount > 0)
        name[0] = name[1] = 0;
    return 0;
}

WINAPI LRESULT SendMessage(HWND hWnd, UINT msg, WPARAM wParam, LPARAM lParam)
{
    return 0;
}
