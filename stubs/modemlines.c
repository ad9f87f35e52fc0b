/*
 * Stand-in for the modem lines (DTR, RTS) of a USB serial adapter, for trying the tool on a
 * pseudo-terminal. Loaded with LD_PRELOAD, it wraps ioctl: where TIOCMGET, TIOCMSET, TIOCMBIS
 * or TIOCMBIC fails with ENOTTY, as it does on a pseudo-terminal, it reports success
 * (TIOCMGET reads 0), so SerialPort.Open with DtrEnable and RtsEnable goes through.
 * Build: gcc -shared -fPIC -o modemlines.so modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return ret;
}
