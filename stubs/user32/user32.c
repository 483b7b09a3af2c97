/* Stand-in for user32.dll (Windows' window manager): the entry points the suite's job paths call.
   The stand-in host has no native windows of its own, so the calling thread has no active window. */
#include <stdint.h>

intptr_t GetActiveWindow(void) { return 0; }

/* kernel32.dll's GetTickCount (mapped here too): milliseconds since an arbitrary start, from the monotonic clock. */
#include <time.h>
uint32_t GetTickCount(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return (uint32_t)(t.tv_sec * 1000 + t.tv_nsec / 1000000); }
