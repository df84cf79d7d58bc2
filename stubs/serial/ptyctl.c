/*
 * Stand-in for the modem-control lines (DTR, RTS, CTS, DSR, CD, RI) of a real serial port.
 *
 * PCAT opens its ports with DtrEnable = true; on a pseudo-terminal (the device and gauge stand-ins
 * run behind socat ptys) the TIOCM* ioctls fail with ENOTTY and Mono's SerialPort.Open throws
 * "Inappropriate ioctl for device". Loaded with LD_PRELOAD, this library passes every ioctl on to
 * the C library and, where a TIOCM* request fails with ENOTTY or EINVAL, keeps the line state per
 * file descriptor itself and answers as a port would.
 *
 * Build: gcc -shared -fPIC -O2 -o libptyctl.so ptyctl.c -ldl   (stubs/serial/start does this)
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

#define MAX_FDS 1024

static int lines[MAX_FDS];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == 0 || (errno != ENOTTY && errno != EINVAL) || fd < 0 || fd >= MAX_FDS)
        return result;

    switch (request) {
    case TIOCMGET:
        /* the other end is always there: CTS, DSR and CD on */
        *(int *)arg = lines[fd] | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        return 0;
    case TIOCMSET:
        lines[fd] = *(int *)arg & (TIOCM_DTR | TIOCM_RTS);
        return 0;
    case TIOCMBIS:
        lines[fd] |= *(int *)arg & (TIOCM_DTR | TIOCM_RTS);
        return 0;
    case TIOCMBIC:
        lines[fd] &= ~*(int *)arg;
        return 0;
    default:
        return result;
    }
}
