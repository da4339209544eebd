/* Stand-in for user32.dll's hooks (SetWindowsHookEx, UnhookWindowsHookEx, CallNextHookEx) as CCWin's MouseHook calls them:
   this machine has no Windows input system, so a system-wide hook cannot be installed and SetWindowsHookEx answers NULL,
   as Windows does when it refuses one; MouseHook then watches the program's own mouse messages. */
#include "win32.h"

WINAPI HANDLE SetWindowsHookEx(int idHook, void *proc, HANDLE module, DWORD threadId) { return NULL; }
WINAPI BOOL UnhookWindowsHookEx(HANDLE hook) { return 0; }
WINAPI LRESULT CallNextHookEx(HANDLE hook, int code, WPARAM wParam, LPARAM lParam) { return 0; }
