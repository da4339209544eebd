/* Stand-in for user32.dll's window DC (GetWindowDC; ReleaseDC in user32.paint.c hands it back here), with the gdi32 stand-in's
   DCs (libgdiplus Graphics). The DC of a window with its frame is a Graphics on its X window: the handle Mono gives is the client
   window, so it is its parent, the whole window, that is drawn on, through an X connection of its own. */
#include "win32.h"

typedef struct _XDisplay Display;
typedef unsigned long XID;
extern Display *XOpenDisplay(const char *name);
extern int XQueryTree(Display *display, XID window, XID *root, XID *parent, XID **children, unsigned int *count);
extern int XFree(void *data);
extern int XSync(Display *display, int discard);
extern int GdipCreateFromXDrawable_linux(XID drawable, Display *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);

static Display *display;
static HDC window_dcs[16];

WINAPI HDC GetWindowDC(HWND hwnd)
{
    XID root, parent, *children = NULL;
    unsigned int count, i;
    void *graphics = NULL;
    if (!hwnd || (!display && !(display = XOpenDisplay(NULL))))
        return NULL;
    if (!XQueryTree(display, (XID)hwnd, &root, &parent, &children, &count))
        return NULL;
    if (children)
        XFree(children);
    for (i = 0; i < 16 && window_dcs[i]; i++)
        ;
    if (i == 16 || GdipCreateFromXDrawable_linux(parent, display, &graphics) != 0)
        return NULL;
    return window_dcs[i] = graphics;
}

/* ReleaseDC of a window DC: 1 if hdc was one */
int release_window_dc(HDC hdc)
{
    for (int i = 0; i < 16; i++)
        if (hdc && window_dcs[i] == hdc) {
            GdipDeleteGraphics(hdc);
            XSync(display, 0);
            window_dcs[i] = NULL;
            return 1;
        }
    return 0;
}
