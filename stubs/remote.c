/* Stand-in for remote.dll, the program's native library that asks Windows to shut down (or to
 * abort the shutdown of) this or another machine. Nothing is shut down here: each call is
 * recorded with its arguments, and FindRemoteSystem answers this machine's name. */
#include <string.h>
#include <unistd.h>
#include "record.h"

char *FindRemoteSystem(void)
{
	char name[256] = "";
	gethostname(name, sizeof name - 1);
	record("remote FindRemoteSystem");
	return strdup(name);
}

void ShutDownRemoteSystem(const char *name, const char *message, int timeout, int force, int reboot)
{
	record("remote ShutDownRemoteSystem %s|%s|%d|%d|%d", name, message ? message : "", timeout, force != 0, reboot != 0);
}

void ShutDownLocalSystem(const char *name, const char *message, int timeout, int force, int reboot)
{
	record("remote ShutDownLocalSystem %s|%s|%d|%d|%d", name, message ? message : "", timeout, force != 0, reboot != 0);
}

void AbortRemoteSystemShutDown(const char *name) { record("remote AbortRemoteSystemShutDown %s", name ? name : ""); }
void AbortLocalSystemShutDown(const char *name) { record("remote AbortLocalSystemShutDown %s", name ? name : ""); }
