/* Stand-in for Windows' user32.dll, built as libuser32.so for Mono: GetDC and ReleaseDC, where the
 * screen's device context is a connection to the X display that DISPLAY names. Not the real
 * window manager. */
#include <X11/Xlib.h>

void *GetDC(void *hWnd)
{
    (void)hWnd;
    return XOpenDisplay(NULL);
}

int ReleaseDC(void *hWnd, void *hDC)
{
    (void)hWnd;
    if (hDC == NULL)
        return 0;
    XCloseDisplay((Display *)hDC);
    return 1;
}
