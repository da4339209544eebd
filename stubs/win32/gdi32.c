/* Stand-in for gdi32.dll (see README, stubs/): the GDI calls the CCWin skin library makes (NativeMethods, SetPixel).
   Mono maps gdi32.dll to libgdiplus, so CCWin.dll.config maps it here. A DC is a libgdiplus Graphics, the handle that
   Mono's Graphics.GetHdc gives and Graphics.FromHdc takes: a memory DC (CreateCompatibleDC) draws on a bitmap of a fixed
   screen size (MEMDC_WIDTH x MEMDC_HEIGHT; a bitmap selected into it only stands for that size), BitBlt draws a memory DC's
   bitmap over the target DC, ExcludeClipRect clips the DC. The display DC and SetPixel are dummies. */
#include "win32.h"

#define MEMDC_WIDTH 1600
#define MEMDC_HEIGHT 1200
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A
#define UNIT_PIXEL 2
#define COMBINE_MODE_EXCLUDE 4
#define OBJECT_BUSY 4

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
extern int GdipGetImageGraphicsContext(void *image, void **graphics);
extern int GdipCreateFromHDC(void *hdc, void **graphics);
extern int GdipDeleteGraphics(void *graphics);
extern int GdipDisposeImage(void *image);
extern int GdipSetClipRectI(void *graphics, int x, int y, int width, int height, int combineMode);
extern int GdipDrawImageRectRectI(void *graphics, void *image, int dx, int dy, int dw, int dh, int sx, int sy, int sw, int sh,
    int unit, void *attributes, void *callback, void *data);

static int fake_object;
static struct memdc { HDC dc; void *bitmap; } memdcs[64];

static struct memdc *find_memdc(HDC dc)
{
    for (unsigned i = 0; i < sizeof memdcs / sizeof memdcs[0]; i++)
        if (memdcs[i].dc == dc)
            return &memdcs[i];
    return NULL;
}

WINAPI HDC CreateDCA(const char *driver, const char *device, const char *output, const void *mode) { return &fake_object; }

WINAPI HDC CreateCompatibleDC(HDC hdc)
{
    struct memdc *m = find_memdc(NULL);
    void *bitmap = NULL, *graphics = NULL;
    if (!m || GdipCreateBitmapFromScan0(MEMDC_WIDTH, MEMDC_HEIGHT, 0, PIXEL_FORMAT_32BPP_ARGB, NULL, &bitmap) != 0)
        return NULL;
    if (GdipGetImageGraphicsContext(bitmap, &graphics) != 0) {
        GdipDisposeImage(bitmap);
        return NULL;
    }
    m->dc = graphics;
    m->bitmap = bitmap;
    return graphics;
}

WINAPI HGDIOBJ CreateCompatibleBitmap(HDC hdc, int width, int height) { return &fake_object; }
WINAPI HGDIOBJ SelectObject(HDC hdc, HGDIOBJ obj) { return &fake_object; }
WINAPI BOOL DeleteObject(HGDIOBJ obj) { return 1; }

WINAPI BOOL DeleteDC(HDC hdc)
{
    struct memdc *m = hdc ? find_memdc(hdc) : NULL;
    if (!m)
        return hdc == (HDC)&fake_object;
    GdipDeleteGraphics(m->dc);
    GdipDisposeImage(m->bitmap);
    m->dc = m->bitmap = NULL;
    return 1;
}

WINAPI BOOL BitBlt(HDC dst, int x, int y, int width, int height, HDC src, int sx, int sy, DWORD rop)
{
    struct memdc *m = src ? find_memdc(src) : NULL;
    void *graphics = NULL;
    int status;
    if (!dst || !m || dst == (HDC)&fake_object)
        return 1;
    status = GdipDrawImageRectRectI(dst, m->bitmap, x, y, width, height, sx, sy, width, height, UNIT_PIXEL, NULL, NULL, NULL);
    if (status == OBJECT_BUSY && GdipCreateFromHDC(dst, &graphics) == 0) {
        /* a Graphics whose DC is out (Graphics.GetHdc): draw through a second Graphics on the same surface */
        status = GdipDrawImageRectRectI(graphics, m->bitmap, x, y, width, height, sx, sy, width, height, UNIT_PIXEL, NULL, NULL, NULL);
        GdipDeleteGraphics(graphics);
    }
    return status == 0;
}

WINAPI int ExcludeClipRect(HDC hdc, int left, int top, int right, int bottom)
{
    if (hdc && hdc != (HDC)&fake_object)
        GdipSetClipRectI(hdc, left, top, right - left, bottom - top, COMBINE_MODE_EXCLUDE);
    return 2; /* SIMPLEREGION */
}

WINAPI DWORD SetPixel(HDC hdc, int x, int y, DWORD color) { return color; }
