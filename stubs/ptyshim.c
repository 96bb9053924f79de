/*
 * Stand-in helper, not part of HEX Miner: there is no serial hardware here, so a pty from the
 * board stand-in takes the place of the cable. Mono's SerialPort sets RTS and DTR with the
 * modem-control ioctls, which a pty refuses with ENOTTY, so Open fails. Loaded with LD_PRELOAD
 * into the program, this lets those ioctls succeed on a pty (a pty has no modem lines) and passes
 * every other call through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
