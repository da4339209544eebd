/* Stand-in for user32.dll's device contexts (GetDC, GetWindowDC, ReleaseDC), with the gdi32 stand-in's DCs (libgdiplus Graphics).
   A window DC is a Graphics on the window's X window (Mono's windows are X windows; the handle Mono gives is the client window,
   so the whole window, its parent, is drawn on), through an X connection of its own. The screen DC (GetDC) is a dummy. */
#include "win32.h"

typedef struct _XDisplay Display;
typedef unsigned long XID;
extern Display *XOpenDisplay(const char *name);
extern int XQueryTree(Display *display, XID window, XID *root, XID *parent, XID **children, unsigned int *count);
extern int XFree(void *data);
extern int XSync(Display *display, int discard);
extern int GdipCreateFromXDrawable_linux(XID drawable, Display *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);

static int fake_dc;
static Display *display;

WINAPI HDC GetDC(HWND hwnd) { return &fake_dc; }

WINAPI HDC GetWindowDC(HWND hwnd)
{
    XID root, parent, *children = NULL;
    unsigned int count;
    void *graphics = NULL;
    if (!hwnd || (!display && !(display = XOpenDisplay(NULL))))
        return NULL;
    if (!XQueryTree(display, (XID)hwnd, &root, &parent, &children, &count))
        return NULL;
    if (children)
        XFree(children);
    return GdipCreateFromXDrawable_linux(parent, display, &graphics) == 0 ? graphics : NULL;
}

WINAPI int ReleaseDC(HWND hwnd, HDC hdc)
{
    if (!hdc || hdc == (HDC)&fake_dc)
        return 1;
    GdipDeleteGraphics(hdc);
    XSync(display, 0);
    return 1;
}
