/* Stand-in for the device's toolhelp.dll: the process snapshot, read from /proc; it prints what the device was asked. */
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <dirent.h>

/* a snapshot handle is the open /proc directory: its process ids are the entries */
intptr_t CreateToolhelp32Snapshot(uint32_t flags, uint32_t pid)
{
	fprintf(stderr, "[ce] CreateToolhelp32Snapshot 0x%x\n", flags);
	return (intptr_t)opendir("/proc");
}

#define ENTRY_SIZE 564 /* sizeof(PROCESSENTRY32) */

/* fills the 564-byte PROCESSENTRY32 (size 0, id 8, threads 20, name 36, base 556) from /proc/<pid>/stat */
static int read_entry(int pid, unsigned char *pe)
{
	char path[64], line[1024], *name, *end;
	uint32_t *v = (uint32_t *)pe;
	unsigned long base = 0;
	int threads = 0, i;
	FILE *f;
	snprintf(path, sizeof path, "/proc/%d/stat", pid);
	f = fopen(path, "r");
	if (!f || !fgets(line, sizeof line, f)) { if (f) fclose(f); return 0; }
	fclose(f);
	name = strchr(line, '(') + 1;
	end = strrchr(line, ')');
	*end = 0;
	sscanf(end + 2, "%*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %*s %d %*s %*s %*s %*s %*s %lu", &threads, &base);
	memset(pe, 0, ENTRY_SIZE);
	v[0] = ENTRY_SIZE; v[2] = pid; v[5] = threads; v[139] = (uint32_t)base;
	for (i = 0; name[i] && i < 259; i++) pe[36 + 2 * i] = (unsigned char)name[i];
	return 1;
}

int Process32Next(intptr_t handle, unsigned char *pe)
{
	struct dirent *e;
	if (*(uint32_t *)pe != ENTRY_SIZE) return 0; /* as on the device: an entry whose dwSize is wrong is refused */
	while ((e = readdir((DIR *)handle)))
		if (atoi(e->d_name) > 0 && read_entry(atoi(e->d_name), pe)) return 1;
	return 0;
}

int Process32First(intptr_t handle, unsigned char *pe)
{
	rewinddir((DIR *)handle);
	return Process32Next(handle, pe);
}

int CloseToolhelp32Snapshot(intptr_t handle)
{
	fputs("[ce] CloseToolhelp32Snapshot\n", stderr);
	return closedir((DIR *)handle) == 0;
}
