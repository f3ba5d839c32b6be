/* Stand-in for user32.dll: only the foreground window, which the stand-in browser sets when one of its
   windows is clicked and the add-in reads. Built with gcc into libuser32.so beside the assemblies. */
#include <stdint.h>

static intptr_t foreground;

intptr_t GetForegroundWindow(void)
{
	return foreground;
}

int SetForegroundWindow(intptr_t hwnd)
{
	foreground = hwnd;
	return 1;
}
