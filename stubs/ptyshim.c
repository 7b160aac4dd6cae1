/*
 * Stand-in for the modem-control lines of a real serial port (LD_PRELOAD shim).
 * A pseudo-terminal has no modem-control lines, so Mono's SerialPort.Open fails on a
 * socat pty with "Inappropriate ioctl for device". Where ioctl TIOCMGET, TIOCMSET,
 * TIOCMBIS or TIOCMBIC fails with ENOTTY, this shim lets it succeed (TIOCMGET reports
 * no lines set); every other call goes to the real ioctl unchanged.
 *
 *   gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
 *   LD_PRELOAD=$PWD/stubs/ptyshim.so mono ...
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
	int result;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);

	if (real_ioctl == NULL)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY &&
	    (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return 0;
	}
	return result;
}
