/* Stand-in for the device's coredll.dll (Windows CE): only the functions that eXPerience calls.
   Each prints to stderr what the device was asked; facts Linux has (time, memory, storage) come from Linux;
   what a person would choose or see on the device comes from the environment (CE_WINDOWS, CE_MENU_PICK). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <stdarg.h>
#include <unistd.h>
#include <signal.h>

static void ce(const char *fmt, ...)
{
	va_list ap;
	va_start(ap, fmt);
	fputs("[ce] ", stderr);
	vfprintf(stderr, fmt, ap);
	fputc('\n', stderr);
	va_end(ap);
	fflush(stderr);
}

/* ---- top-level windows: CE_WINDOWS names a file of "title|class" lines; a handle is 0x100 + line ---- */
#define MAX_WINDOWS 64
static char titles[MAX_WINDOWS][128], classes[MAX_WINDOWS][128];
static int window_count, foreground;

static void read_windows(void)
{
	const char *path = getenv("CE_WINDOWS");
	FILE *f = path ? fopen(path, "r") : NULL;
	char line[260];
	window_count = 0;
	while (f && window_count < MAX_WINDOWS && fgets(line, sizeof line, f)) {
		char *bar = strchr(line, '|');
		line[strcspn(line, "\r\n")] = 0;
		if (!line[0]) continue;
		if (bar) *bar = 0;
		snprintf(titles[window_count], 128, "%s", line);
		snprintf(classes[window_count], 128, "%s", bar ? bar + 1 : "");
		window_count++;
	}
	if (f) fclose(f);
}

static int window_index(intptr_t hwnd)
{
	int i = (int)hwnd - 0x100;
	return i >= 0 && i < window_count ? i : -1;
}

static void remove_window(int i)
{
	const char *path = getenv("CE_WINDOWS");
	FILE *f = path ? fopen(path, "w") : NULL;
	int j;
	for (j = 0; f && j < window_count; j++)
		if (j != i) fprintf(f, "%s|%s\n", titles[j], classes[j]);
	if (f) fclose(f);
	read_windows();
}

intptr_t GetForegroundWindow(void)
{
	read_windows();
	return window_count ? 0x100 + foreground % window_count : 0;
}

intptr_t GetWindow(intptr_t hwnd, int cmd)
{
	int i;
	if (cmd == 0) { /* GW_HWNDFIRST */
		read_windows();
		return window_count ? 0x100 : 0;
	}
	i = window_index(hwnd);
	return cmd == 2 && i >= 0 && i + 1 < window_count ? hwnd + 1 : 0; /* GW_HWNDNEXT */
}

static int copy_utf16(uint16_t *buffer, int size, const char *text)
{
	int n = 0;
	while (text[n] && n < size - 1) { buffer[n] = (unsigned char)text[n]; n++; }
	if (size > 0) buffer[n] = 0;
	return n;
}

int GetWindowTextW(intptr_t hwnd, uint16_t *buffer, int size)
{
	int i = window_index(hwnd);
	return copy_utf16(buffer, size, i >= 0 ? titles[i] : "");
}

int GetClassNameW(intptr_t hwnd, uint16_t *buffer, int size)
{
	int i = window_index(hwnd);
	return copy_utf16(buffer, size, i >= 0 ? classes[i] : "");
}

int IsWindowVisible(intptr_t hwnd) { return window_index(hwnd) >= 0; }

int SetForegroundWindow(intptr_t hwnd)
{
	int i = window_index(hwnd);
	ce("SetForegroundWindow %s", i >= 0 ? titles[i] : "(none)");
	if (i >= 0) foreground = i;
	return i >= 0;
}

int ShowWindow(intptr_t hwnd, int cmd)
{
	int i = window_index(hwnd);
	ce("ShowWindow %s %d", i >= 0 ? titles[i] : "(none)", cmd);
	return i >= 0;
}

int PostMessageW(intptr_t hwnd, unsigned msg, int wparam, int lparam)
{
	int i = window_index(hwnd);
	if (msg == 0x10 && i >= 0) { /* WM_CLOSE */
		ce("WM_CLOSE %s", titles[i]);
		remove_window(i);
		return 1;
	}
	ce("PostMessage %s %u %d %d", i >= 0 ? titles[i] : "(none)", msg, wparam, lparam);
	return i >= 0;
}

/* ---- launching programs: prints the call; spawns the program when its path, with \ as /, exists here ---- */
int CreateProcess(const char *image, const char *args, void *pa, void *ta, int inherit, int flags,
	void *env, void *dir, void *si, void *pi)
{
	char path[512];
	int i;
	pid_t child;
	ce("CreateProcess %s%s%s", image ? image : "", args && *args ? " " : "", args ? args : "");
	snprintf(path, sizeof path, "%s", image ? image : "");
	for (i = 0; path[i]; i++) if (path[i] == '\\') path[i] = '/';
	if (!path[0] || access(path, X_OK) != 0) return 1;
	if ((child = fork()) == 0) {
		execl("/bin/sh", "sh", "-c", "exec \"$0\" $1", path, args ? args : "", (char *)NULL);
		_exit(127);
	}
	if (pi) ((intptr_t *)pi)[0] = ((intptr_t *)pi)[1] = child; /* its process and thread handles: the process id */
	return 1;
}

/* ---- start menu, power ---- */
void GwesPowerOffSystem(void)
{
	ce("GwesPowerOffSystem: the device turns off (suspends)");
}

int KernelIoControl(int code, void *in, int in_size, void *out, int out_size, void *returned)
{
	ce("KernelIoControl %#x (IOCTL_HAL_REBOOT): the device restarts", code);
	return 1;
}

void SetCleanRebootFlag(void)
{
	ce("SetCleanRebootFlag: the next restart clears the device (hard reset)");
}

/* ---- taskbar menu, battery, memory, display ---- */
#include <sys/sysinfo.h>

/* Popup menus: a handle is 0x2000 + slot. Building them is silent; TrackPopupMenuEx prints the menu it is
   given, one line per entry (selectable ones numbered), and returns the command id of the CE_MENU_PICK-th
   selectable entry, depth-first through submenus (0 or unset: dismissed). An owner-drawn entry's item data
   is the entry's text (UTF-16), as eXPerience's ShellMenu hands it; a string entry's text comes as UTF-8. */
#define MF_POPUP 0x10
#define MF_OWNERDRAW 0x100
#define MF_SEPARATOR 0x800
#define MAX_MENUS 32
#define MAX_MENU_ITEMS 64
struct menu_item { unsigned flags; uint32_t id; char text[128]; };
static struct { int used, count; struct menu_item items[MAX_MENU_ITEMS]; } menus[MAX_MENUS];
static int menu_pick, menu_seen;
static uint32_t menu_picked;

static int menu_index(intptr_t menu)
{
	int i = (int)(uint32_t)menu - 0x2000;
	return i >= 0 && i < MAX_MENUS && menus[i].used ? i : -1;
}

intptr_t CreatePopupMenu(void)
{
	int i;
	for (i = 0; i < MAX_MENUS; i++)
		if (!menus[i].used) { menus[i].used = 1; menus[i].count = 0; return 0x2000 + i; }
	return 0;
}

int AppendMenuW(intptr_t menu, unsigned flags, intptr_t id, intptr_t item)
{
	int m = menu_index(menu), n = 0;
	struct menu_item *it;
	if (m < 0 || menus[m].count == MAX_MENU_ITEMS) return 0;
	it = &menus[m].items[menus[m].count++];
	it->flags = flags;
	it->id = (uint32_t)id;
	it->text[0] = 0;
	if (flags & MF_SEPARATOR || !item) return 1;
	if (!(flags & MF_OWNERDRAW)) { snprintf(it->text, sizeof it->text, "%s", (const char *)item); return 1; }
	for (const uint16_t *w = (const uint16_t *)item; *w && n < (int)sizeof it->text - 4; w++) { /* UTF-16 -> UTF-8 */
		if (*w < 0x80) it->text[n++] = (char)*w;
		else if (*w < 0x800) { it->text[n++] = 0xC0 | *w >> 6; it->text[n++] = 0x80 | (*w & 0x3F); }
		else { it->text[n++] = 0xE0 | *w >> 12; it->text[n++] = 0x80 | (*w >> 6 & 0x3F); it->text[n++] = 0x80 | (*w & 0x3F); }
	}
	it->text[n] = 0;
	return 1;
}

int DestroyMenu(intptr_t menu)
{
	int m = menu_index(menu), i;
	if (m < 0) return 0;
	for (i = 0; i < menus[m].count; i++)
		if (menus[m].items[i].flags & MF_POPUP) DestroyMenu(menus[m].items[i].id);
	menus[m].used = 0;
	return 1;
}

static void menu_print(int m, int depth)
{
	int i;
	for (i = 0; m >= 0 && i < menus[m].count; i++) {
		struct menu_item *it = &menus[m].items[i];
		if (it->flags & MF_SEPARATOR) ce("%*s  ----", depth * 2, "");
		else if (it->flags & MF_POPUP) { ce("%*s  %s >", depth * 2, "", it->text); menu_print(menu_index(it->id), depth + 1); }
		else {
			if (++menu_seen == menu_pick) menu_picked = it->id;
			ce("%*s%2d %s", depth * 2, "", menu_seen, it->text);
		}
	}
}

int TrackPopupMenuEx(intptr_t menu, unsigned flags, int x, int y, intptr_t hwnd, void *params)
{
	const char *pick = getenv("CE_MENU_PICK");
	menu_pick = pick ? atoi(pick) : 0;
	menu_seen = 0;
	menu_picked = 0;
	ce("TrackPopupMenuEx at %d,%d flags 0x%x:", x, y, flags);
	menu_print(menu_index(menu), 0);
	ce("TrackPopupMenuEx -> %u (CE_MENU_PICK=%d)", menu_picked, menu_pick);
	return (int)menu_picked;
}

/* SYSTEM_POWER_STATUS_EX: the battery BAT0 of /sys/class/power_supply when present, else unknown (255). */
struct power_status {
	uint8_t ac_line, flag, percent, reserved1;
	uint32_t life_time, full_life_time;
	uint8_t reserved2, backup_flag, backup_percent, reserved3;
	uint32_t backup_life_time, backup_full_life_time;
};

int GetSystemPowerStatusEx(struct power_status *ps, int update)
{
	FILE *f = fopen("/sys/class/power_supply/BAT0/capacity", "r");
	int percent = 255;
	if (f) { if (fscanf(f, "%d", &percent) != 1) percent = 255; fclose(f); }
	memset(ps, 255, sizeof *ps);
	ps->percent = percent;
	ce("GetSystemPowerStatusEx: main battery percent %d (255: unknown), backup unknown", percent);
	return 1;
}

/* MEMORYSTATUS from sysinfo (sizes above 4 GB shown as 4 GB). */
struct memory_status { uint32_t length, load, total_phys, avail_phys, total_page, avail_page, total_virtual, avail_virtual; };

static uint32_t memory_clamp(unsigned long long bytes) { return bytes > 0xFFFFFFFFull ? 0xFFFFFFFF : (uint32_t)bytes; }

void GlobalMemoryStatus(struct memory_status *ms)
{
	struct sysinfo si;
	sysinfo(&si);
	memset(ms, 0, sizeof *ms);
	ms->length = sizeof *ms;
	ms->total_phys = memory_clamp((unsigned long long)si.totalram * si.mem_unit);
	ms->avail_phys = memory_clamp((unsigned long long)si.freeram * si.mem_unit);
	ce("GlobalMemoryStatus: %u of %u bytes free", ms->avail_phys, ms->total_phys);
}

/* ChangeDisplaySettingsEx with a DEVMODE of Windows CE (dmDisplayOrientation at 188): CDS_TEST answers
   the current orientation, otherwise the display turns to the one asked. Returns DISP_CHANGE_SUCCESSFUL. */
static uint32_t display_orientation; /* DMDO_0 */

int ChangeDisplaySettingsEx(const char *device, uint8_t *mode, intptr_t hwnd, unsigned flags, void *param)
{
	if (flags & 0x2) { /* CDS_TEST */
		memcpy(mode + 188, &display_orientation, 4);
		ce("ChangeDisplaySettingsEx test: orientation DMD %u", display_orientation);
		return 0;
	}
	memcpy(&display_orientation, mode + 188, 4);
	ce("ChangeDisplaySettingsEx orientation DMD %u (1: 90, 2: 180, 4: 270)", display_orientation);
	return 0;
}

/* ---- today items, icons ---- */
/* A Today item's library is the device's: loading it gives a handle, its InitializeCustomItem an address. */
static int libraries;

intptr_t LoadLibrary(const char *path)
{
	ce("LoadLibrary %s", path ? path : "");
	return 0x70000 + 0x100 * ++libraries;
}

intptr_t GetProcAddress(intptr_t module, int ordinal)
{
	ce("GetProcAddress %#lx #%d", (long)module, ordinal);
	return module + ordinal;
}

int FreeLibrary(intptr_t module)
{
	ce("FreeLibrary %#lx", (long)module);
	return 1;
}

/* the shell's icon of a file: the device has one, this machine none (hIcon stays 0) */
int SHGetFileInfo(const char *path, int attributes, void *info, unsigned size, unsigned flags)
{
	ce("SHGetFileInfo %s %#x", path ? path : "", flags);
	return 0;
}

static int gdi_objects;

intptr_t CreateRectRgn(int left, int top, int right, int bottom)
{
	ce("CreateRectRgn %d %d %d %d", left, top, right, bottom);
	return 0x60000 + ++gdi_objects;
}

intptr_t CreateSolidBrush(int colorref)
{
	ce("CreateSolidBrush #%02x%02x%02x", colorref & 255, (colorref >> 8) & 255, (colorref >> 16) & 255);
	return 0x60000 + ++gdi_objects;
}

int FillRgn(intptr_t hdc, intptr_t region, intptr_t brush)
{
	ce("FillRgn dc %#lx region %#lx brush %#lx", (long)hdc, (long)region, (long)brush);
	return 1;
}

int DeleteObject(intptr_t object)
{
	ce("DeleteObject %#lx", (long)object);
	return object != 0;
}

/* a Today item's window, made by its library */
int DestroyWindow(intptr_t hwnd)
{
	ce("DestroyWindow %#lx", (long)hwnd);
	return hwnd != 0;
}

/* ---- task manager ---- */
/* a process handle is the process id; ending it sends that process SIGTERM */
intptr_t OpenProcess(int flags, int inherit, int pid)
{
	char path[64];
	snprintf(path, sizeof path, "/proc/%d", pid);
	ce("OpenProcess %d", pid);
	return access(path, F_OK) == 0 ? pid : 0;
}

int TerminateProcess(intptr_t process, unsigned code)
{
	ce("TerminateProcess %d exit code %u", (int)process, code);
	return process != 0 && kill((pid_t)process, SIGTERM) == 0;
}

int CloseHandle(intptr_t handle)
{
	ce("CloseHandle %d", (int)handle);
	return handle != 0;
}
