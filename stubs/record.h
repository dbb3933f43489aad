/* Shared by the native stand-ins in stubs/: each call they take is recorded as one line, to the
 * file that SOLRADEX_STUB_LOG names, else to standard error. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

static void record(const char *format, ...)
{
	const char *path = getenv("SOLRADEX_STUB_LOG");
	FILE *out = path && *path ? fopen(path, "a") : NULL;
	va_list args;
	va_start(args, format);
	vfprintf(out ? out : stderr, format, args);
	va_end(args);
	fputc('\n', out ? out : stderr);
	if (out)
		fclose(out);
}
