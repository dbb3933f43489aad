/* Stand-in for shell32's SHEmptyRecycleBin: empties this desktop's freedesktop trash
 * ($XDG_DATA_HOME/Trash, by default ~/.local/share/Trash) and records the call. */
#define _XOPEN_SOURCE 500
#include <ftw.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include "record.h"

static int remove_entry(const char *path, const struct stat *st, int type, struct FTW *ftw)
{
	return ftw->level > 0 ? remove(path) : 0;
}

unsigned int SHEmptyRecycleBin(void *hwnd, const char *root, int flags)
{
	char trash[PATH_MAX], part[PATH_MAX];
	const char *data = getenv("XDG_DATA_HOME");
	if (data && *data)
		snprintf(trash, sizeof trash, "%s/Trash", data);
	else
		snprintf(trash, sizeof trash, "%s/.local/share/Trash", getenv("HOME") ? getenv("HOME") : "");
	snprintf(part, sizeof part, "%s/files", trash);
	nftw(part, remove_entry, 16, FTW_DEPTH | FTW_PHYS);
	snprintf(part, sizeof part, "%s/info", trash);
	nftw(part, remove_entry, 16, FTW_DEPTH | FTW_PHYS);
	record("shell32 SHEmptyRecycleBin %s|%d|%s", root ? root : "", flags, trash);
	return 0;
}
