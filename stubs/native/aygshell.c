/* Stand-in for the device's aygshell.dll: only the functions that eXPerience calls; each prints what the device was asked. */
#include <stdio.h>
#include <stdint.h>

/* ---- the shell takes or gives back the screen (ShellForm) ---- */
void SHFullScreen(intptr_t hwnd, int state)
{
	fprintf(stderr, "[ce] SHFullScreen %s device taskbar\n", state & 0x2 ? "hide" : "show");
	fflush(stderr);
}
