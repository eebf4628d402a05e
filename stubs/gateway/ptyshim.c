/* Stand-in for the USB gateway (ESP3) and its EnOcean devices, used to run the program on a
 * machine without them. Preloaded into the program's mono process: a pseudo-terminal has no modem
 * lines and refuses TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC (ENOTTY here), which Mono's SerialPort
 * asks for (DTR/RTS), so those four succeed anyway; every other ioctl passes through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int saved = errno;
    int r = real_ioctl(fd, request, arg);
    int modem = request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC;
    if (r == -1 && modem && (errno == ENOTTY || errno == EINVAL)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        errno = saved;
        return 0;
    }
    return r;
}
