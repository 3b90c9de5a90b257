/*
 * Stand-in for Windows' Gdi32.dll under Mono: the three functions that
 * DisplayCorrection calls, answered from the X display named by $DISPLAY.
 * Build: gcc -shared -fPIC -o libGdi32.so gdi32.c -lX11
 */
#include <X11/Xlib.h>

#define LOGPIXELSX 88
#define LOGPIXELSY 90

/* The device context is the X display itself; null when none can be opened. */
void *CreateDC(const char *driver, const char *device, const char *output, void *devMode)
{
    return XOpenDisplay(NULL);
}

/* Dots per inch from the screen's size in pixels and in millimetres, rounded. */
int GetDeviceCaps(void *hdc, int index)
{
    Display *display = hdc;
    int screen;

    if (display == NULL)
        return 0;
    screen = DefaultScreen(display);
    if (index == LOGPIXELSX)
        return (int)(DisplayWidth(display, screen) * 25.4 / DisplayWidthMM(display, screen) + 0.5);
    if (index == LOGPIXELSY)
        return (int)(DisplayHeight(display, screen) * 25.4 / DisplayHeightMM(display, screen) + 0.5);
    return 0;
}

int DeleteDC(void *hdc)
{
    if (hdc == NULL)
        return 0;
    XCloseDisplay(hdc);
    return 1;
}
