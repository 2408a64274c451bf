/* Part of the IR flasher and RS-232 stand-ins (stubs/IrFlasher): loaded with LD_PRELOAD into the
 * program (or the tests), it lets Mono open one end of a socat pseudo-terminal pair as a serial
 * port. A pseudo-terminal has no modem lines, and from Linux 5.13 on asking for them gives ENOTTY,
 * which Mono 6.8's SerialPort.Open takes as an error; here that answer means "no lines set". */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int result;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real)
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	result = real(fd, request, arg);
	if (result == -1 && errno == ENOTTY
		&& (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET && arg)
			*(int *)arg = 0;
		return 0;
	}
	return result;
}
