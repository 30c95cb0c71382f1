/* Stand-in for the device's eXPerience.dll: only the functions that eXPerience calls; each prints what the device was asked. */
#include <stdio.h>
#include <stdint.h>

/* ---- control panel applets (WindowMessageHook): each ReadControlPanelApplets reads the next applet.
   This machine has no control panel (.cpl) applets, so it reads none and the getters are not reached. ---- */
int ReadControlPanelApplets(void)
{
	fprintf(stderr, "[ce] ReadControlPanelApplets: none\n");
	fflush(stderr);
	return 0;
}
static const uint16_t no_text[1];
const uint16_t *GetAppletName(void) { return no_text; }
const uint16_t *GetAppletCplFileName(void) { return no_text; }
int GetAppletIndex(void) { return 0; }
intptr_t GetAppletIcon(int image_index) { return 0; }

/* ---- today items: the item's library and window are the device's. The stand-in keeps the
   TODAYLISTITEM the shell fills in, "creates" the item's window and answers its height: one line, 20 pixels. ---- */
#include <stdlib.h>

struct today_item { char name[64]; char dll[260]; intptr_t window; unsigned height; };
static int today_windows;

intptr_t CreateTodayItem(void)
{
	fprintf(stderr, "[ce] CreateTodayItem\n");
	return (intptr_t)calloc(1, sizeof(struct today_item));
}

void SetTodayItemValues(intptr_t item, const char *name, int type, int enabled, const char *dll, intptr_t instance, int options)
{
	struct today_item *t = (struct today_item *)item;
	snprintf(t->name, sizeof t->name, "%s", name ? name : "");
	snprintf(t->dll, sizeof t->dll, "%s", dll ? dll : "");
	fprintf(stderr, "[ce] SetTodayItemValues %s type %d enabled %d %s (%#lx) options %d\n", t->name, type, enabled, t->dll, (long)instance, options);
}

intptr_t InitCustomItemFunctionCaller(intptr_t initialize, intptr_t item, intptr_t parent)
{
	struct today_item *t = (struct today_item *)item;
	t->window = 0x90000 + ++today_windows;
	t->height = 20;
	fprintf(stderr, "[ce] InitializeCustomItem %#lx of %s: %s on %#lx -> window %#lx\n", (long)initialize, t->dll, t->name, (long)parent, (long)t->window);
	return t->window;
}

unsigned GetTodayItemHeight(intptr_t item)
{
	struct today_item *t = (struct today_item *)item;
	fprintf(stderr, "[ce] GetTodayItemHeight %s: %u\n", t->name, t->height);
	return t->height;
}

void HookTodayItem(intptr_t desktop, intptr_t handler)
{
	fprintf(stderr, "[ce] HookTodayItem %#lx -> messages to %#lx\n", (long)desktop, (long)handler);
}

void StopTodaySubClassing(intptr_t desktop)
{
	fprintf(stderr, "[ce] StopTodaySubClassing %#lx\n", (long)desktop);
}

void SetGlobalMessageHandler(intptr_t handler)
{
	fprintf(stderr, "[ce] SetGlobalMessageHandler %#lx\n", (long)handler);
}

void ResetTodayHookList(void)
{
	fprintf(stderr, "[ce] ResetTodayHookList\n");
}

/* ---- start menu, Safe Exit ---- */
void RefreshTodayScreen(void)
{
	fprintf(stderr, "[ce] RefreshTodayScreen: the Today screen reloads its items\n");
	fflush(stderr);
}
