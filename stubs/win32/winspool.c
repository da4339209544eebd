/* Stand-in for winspool.drv (the Windows print spooler): the queue NAME is the file NAME in $WIN32_DEVICE_DIR,
   which must exist; each RAW job written to it is appended to that file. The handle is the file descriptor + 1. */
#include "win32.h"
#include <fcntl.h>
#include <unistd.h>

#define FD(h) ((int)(intptr_t)(h) - 1)

WINAPI BOOL OpenPrinterA(const char *name, HANDLE *printer, void *defaults)
{
    char path[4096];
    int fd = open(device_path(name, path, sizeof path), O_WRONLY | O_APPEND);
    *printer = fd < 0 ? NULL : (HANDLE)(intptr_t)(fd + 1);
    return fd >= 0;
}

WINAPI DWORD StartDocPrinterA(HANDLE printer, DWORD level, void *docinfo) { return printer ? 1 : 0; }
WINAPI BOOL StartPagePrinter(HANDLE printer) { return printer != NULL; }
WINAPI BOOL EndPagePrinter(HANDLE printer) { return printer != NULL; }
WINAPI BOOL EndDocPrinter(HANDLE printer) { return printer != NULL; }

WINAPI BOOL WritePrinter(HANDLE printer, const void *data, DWORD count, DWORD *written)
{
    ssize_t n = write(FD(printer), data, count);
    *written = n < 0 ? 0 : (DWORD)n;
    return n >= 0;
}

WINAPI BOOL ClosePrinter(HANDLE printer)
{
    return close(FD(printer)) == 0;
}
