/* Stand-in for a serial port's modem lines (LD_PRELOAD): a pty pair stands for the device, and a pty has no
   RTS/CTS/DTR/DSR, so Mono's SerialPort fails its TIOCMGET. Where the real ioctl refuses a modem-line request
   (ENOTTY/EINVAL), the lines are kept here per file descriptor: set bits read back, all else is passed through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines[4096];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    int *bits = va_arg(ap, int *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, bits);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) && fd >= 0 && fd < 4096)
    {
        switch (request)
        {
        case TIOCMGET: *bits = lines[fd]; return 0;
        case TIOCMSET: lines[fd] = *bits; return 0;
        case TIOCMBIS: lines[fd] |= *bits; return 0;
        case TIOCMBIC: lines[fd] &= ~*bits; return 0;
        }
    }
    return result;
}
