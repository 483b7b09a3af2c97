/* Stand-in for user32.dll (Windows' window manager): the entry points the suite's job paths call.
   The stand-in host has no native windows of its own, so the calling thread has no active window. */
#include <stdint.h>

intptr_t GetActiveWindow(void) { return 0; }
