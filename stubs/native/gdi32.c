/* Stand-in for Windows' gdi32.dll, built as libgdi32.so for Mono: GetDeviceCaps on a device
 * context from the user32 stand-in (an X display connection). LOGPIXELSX answers the screen's
 * horizontal dots per inch from its width in pixels and millimetres. Not the real GDI. */
#include <X11/Xlib.h>

#define LOGPIXELSX 88

int GetDeviceCaps(void *hdc, int index)
{
    Display *display = (Display *)hdc;
    int screen;
    if (display == NULL || index != LOGPIXELSX)
        return 0;
    screen = DefaultScreen(display);
    return (int)(DisplayWidth(display, screen) * 25.4 / DisplayWidthMM(display, screen) + 0.5);
}
