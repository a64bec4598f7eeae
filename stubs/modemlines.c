/*
 * Stand-in for a serial port's modem lines (RTS, DTR, CTS, ...), which a pseudo-terminal has not.
 * Preloaded (LD_PRELOAD) so that Mono's own SerialPort opens a pseudo-terminal: TIOCMGET,
 * TIOCMSET, TIOCMBIS and TIOCMBIC answer success where the kernel answers ENOTTY (TIOCMGET with
 * no line set). Every other ioctl and every other answer are the kernel's own.
 * Build: gcc -shared -fPIC -o libmodemlines.so modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = NULL;
    va_list args;
    void *arg;
    int nRtn;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (real_ioctl == NULL) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    nRtn = real_ioctl(fd, request, arg);

    if (nRtn < 0 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET) *(int *)arg = 0;
        nRtn = 0;
    }
    return nRtn;
}
