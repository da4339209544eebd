/* Stand-in for kernel32.dll's file calls (CreateFile/WriteFile/CloseHandle) as the LPT printers use them:
   a port name such as \\.\LPT1 or LPT1 is the file LPT1 in $WIN32_DEVICE_DIR; the handle is the file descriptor. */
#include "win32.h"
#include <fcntl.h>
#include <unistd.h>

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u

WINAPI int CreateFile(const char *name, DWORD access, int share, void *security, int creation, int flags, void *templ)
{
    char path[4096];
    int mode = (access & GENERIC_READ) ? ((access & GENERIC_WRITE) ? O_RDWR : O_RDONLY) : O_WRONLY | O_APPEND;
    static const int dispositions[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    if (creation < 1 || creation > 5) return -1;
    return open(device_path(name, path, sizeof path), mode | dispositions[creation], 0666);
}

WINAPI BOOL WriteFile(int handle, const void *data, DWORD count, DWORD *written, void *overlapped)
{
    ssize_t n = write(handle, data, count);
    if (written) *written = n < 0 ? 0 : (DWORD)n;
    return n >= 0;
}

WINAPI BOOL CloseHandle(int handle)
{
    return close(handle) == 0;
}
