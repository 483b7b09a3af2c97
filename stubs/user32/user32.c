/* Stand-in for user32.dll (Windows' window manager): the entry points the suite's job paths call.
   The stand-in host has no native windows of its own, so the calling thread has no active window. */
#include <stdint.h>
#include <time.h>

intptr_t GetActiveWindow(void) { return 0; }

/* kernel32.dll's GetTickCount (mapped here too): milliseconds since an arbitrary start, from the monotonic clock. */
uint32_t GetTickCount(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return (uint32_t)(t.tv_sec * 1000 + t.tv_nsec / 1000000); }
/* DPI awareness (Split Workbook's wizard and dialogs): no native windows, so no window context to take on, and the screen at 96 DPI. */
intptr_t GetWindowDpiAwarenessContext(intptr_t hWnd) { return 0; }
intptr_t SetThreadDpiAwarenessContext(intptr_t context) { return 0; }
int GetDpiForWindow(intptr_t hWnd) { return 96; }
/* RegisterWindowMessage (Compare Worksheets' engine): the same name always gets the same ID, from 0xC000 up, as Windows gives. */
#include <string.h>
static char names[256][128]; static unsigned count;
unsigned RegisterWindowMessage(const char *name) { for (unsigned i = 0; i < count; i++) if (!strcmp(names[i], name)) return 0xC000 + i; if (count == 256) return 0; strncpy(names[count], name, 127); return 0xC000 + count++; }
/* PostMessage and SendMessage (Compare Worksheets' backup and progress window): Mono's Windows Forms windows have no native queue; the
   message goes through Mono's own XplatUI, which queues it for (or hands it to) the window's thread and so to the window's WndProc. */
void *mono_image_loaded(const char *name); void *mono_class_from_name(void *image, const char *ns, const char *name);
void *mono_class_get_method_from_name(void *klass, const char *name, int count); void *mono_runtime_invoke(void *method, void *obj, void **args, void **exc);
void *mono_object_unbox(void *obj);
static void *XplatUI(void **method, const char *name, intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
	if (!*method) *method = mono_class_get_method_from_name(mono_class_from_name(mono_image_loaded("System.Windows.Forms"), "System.Windows.Forms", "XplatUI"), name, 4);
	void *args[] = { &hWnd, &msg, &wParam, &lParam };
	return mono_object_unbox(mono_runtime_invoke(*method, 0, args, 0));
}
int IsWindowUnicode(intptr_t hWnd) { return 1; }
int PostMessageW(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { static void *m; return *(char *)XplatUI(&m, "PostMessage", hWnd, msg, wParam, lParam); }
intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { static void *m; return *(intptr_t *)XplatUI(&m, "SendMessage", hWnd, msg, wParam, lParam); }
/* GetForegroundWindow, GetClassName (Split Table's wizard starts only over Excel's main window): Excel's stand-in is the
   foreground application and its main window is handle 0 (its Application.Hwnd), of class XLMAIN; no other native window is known. */
intptr_t GetForegroundWindow(void) { return 0; }
int GetClassName(intptr_t hWnd, char *name, int count) { if (count <= 0) return 0; strncpy(name, hWnd == 0 ? "XLMAIN" : "", count - 1); name[count - 1] = 0; return (int)strlen(name); }
/* Cross Selection's window context: the system at 96 DPI too, and the stand-in host's windows have no native child windows to enumerate. */
int GetDpiForSystem(void) { return 96; }
int EnumChildWindows(intptr_t parent, void *proc, intptr_t lParam) { return 1; }
/* EnableWindow (Random Fill disables the active window while it fills): no native windows to enable or disable; none was disabled before. */
int EnableWindow(intptr_t hWnd, int enable) { return 0; }
/* shcore.dll's GetProcessDpiAwareness (mapped here too; Select Special Cells' pane): the stand-in host's process is not DPI aware (0), S_OK. */
int GetProcessDpiAwareness(intptr_t process, int *value) { *value = 0; return 0; }
/* The Date Picker's window (its drawn calendar) and its smart tag's hooks. No native windows or device contexts here:
   GetDC gives none (callers skip their measuring), the screen reads 96 DPI (GetDpiForSystem above), no key is down, a window is its own root. */
intptr_t GetDC(intptr_t hWnd) { return 0; }
int ReleaseDC(intptr_t hWnd, intptr_t hDC) { return 1; }
int GetDeviceCaps(intptr_t hDC, int index) { return index == 88 || index == 90 ? 96 : 0; } /* LOGPIXELSX, LOGPIXELSY */
short GetKeyState(int key) { return 0; }
intptr_t GetAncestor(intptr_t hWnd, unsigned flags) { return hWnd; }
intptr_t SetCursor(intptr_t cursor) { return 0; }
/* Window class backgrounds: no GDI brushes here, so the form paints its own background. */
intptr_t CreateSolidBrush(unsigned color) { return 0; }
intptr_t SetClassLongPtr(intptr_t hWnd, int index, intptr_t value) { return 0; }
/* GetWindowInfo: nothing known of the window (zeroed), as for a window that is not there. */
int GetWindowInfo(intptr_t hWnd, void *info) { memset((char *)info + 4, 0, 56); return 0; }
/* Thread hooks: registered (a handle is given) but never called, as no Windows message loop runs to call them. */
intptr_t SetWindowsHookEx(int id, void *proc, intptr_t module, unsigned thread) { return 1; }
int UnhookWindowsHookEx(intptr_t hook) { return 1; }
intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t w, intptr_t l) { return 0; }
/* kernel32 (mapped here too): the calling thread's id; no module handles. */
#include <unistd.h>
#include <sys/syscall.h>
unsigned GetCurrentThreadId(void) { return (unsigned)syscall(SYS_gettid); }
intptr_t GetModuleHandle(const char *name) { return 0; }
/* PostMessage (the Date Picker's popup): as PostMessageW above. */
int PostMessage(intptr_t hWnd, int msg, intptr_t w, intptr_t l) { return PostMessageW(hWnd, msg, w, l); }
/* LockWindowUpdate (Compare Worksheets shows its task panes under it): no native window draws here, so nothing is locked; it succeeds. */
int LockWindowUpdate(intptr_t hWnd) { return 1; }
/* SetForegroundWindow (Merge Tables gives the focus back to the window it was opened over): no native window can be brought
   forward here; Excel's main window (0, see GetForegroundWindow) stays in the foreground, so only that one succeeds. */
int SetForegroundWindow(intptr_t hWnd) { return hWnd == GetForegroundWindow(); }
/* SetFocus, SetActiveWindow (Compare Worksheets' review panes hand the keyboard back to the sheet's window): the stand-in host's
   windows are not native, so none takes the focus or becomes active; no window had it before (0). */
intptr_t SetFocus(intptr_t hWnd) { return 0; }
intptr_t SetActiveWindow(intptr_t hWnd) { return 0; }
