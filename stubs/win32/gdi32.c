/* Stand-in for gdi32.dll (see README, stubs/): the GDI calls the CCWin skin library makes (NativeMethods, SetPixel).
   Mono maps gdi32.dll to libgdiplus, so CCWin.dll.config maps it here. A DC is a libgdiplus Graphics, the handle that
   Mono's Graphics.GetHdc gives and Graphics.FromHdc takes: a memory DC (CreateCompatibleDC) draws on a bitmap of a fixed
   screen size (MEMDC_WIDTH x MEMDC_HEIGHT; a bitmap selected into it only stands for that size), BitBlt draws a memory DC's
   bitmap over the target DC, ExcludeClipRect clips the DC, SetPixel fills one pixel of it. A bitmap handle (Bitmap.GetHbitmap, a
   libgdiplus image) is known once it is selected into a DC, and DeleteObject frees it; a handle already deleted is refused, as
   Windows refuses it. The display DC is a dummy. */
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
extern int GdipCreateSolidFill(DWORD argb, void **brush);
extern int GdipDeleteBrush(void *brush);
extern int GdipFillRectangleI(void *graphics, void *brush, int x, int y, int width, int height);
extern int GdipDrawImageRectRectI(void *graphics, void *image, int dx, int dy, int dw, int dh, int sx, int sy, int sw, int sh,
    int unit, void *attributes, void *callback, void *data);

static int fake_object;
static struct memdc { HDC dc; void *bitmap; } memdcs[64];
static HGDIOBJ bitmaps[64]; /* the bitmap handles selected into a DC and not yet deleted */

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

static HGDIOBJ *find_bitmap(HGDIOBJ obj)
{
    for (unsigned i = 0; i < sizeof bitmaps / sizeof bitmaps[0]; i++)
        if (bitmaps[i] == obj)
            return &bitmaps[i];
    return NULL;
}

WINAPI HGDIOBJ SelectObject(HDC hdc, HGDIOBJ obj)
{
    HGDIOBJ *free_slot;
    if (obj && obj != &fake_object && !find_bitmap(obj) && (free_slot = find_bitmap(NULL)))
        *free_slot = obj;
    return &fake_object;
}

WINAPI BOOL DeleteObject(HGDIOBJ obj)
{
    HGDIOBJ *known = obj ? find_bitmap(obj) : NULL;
    if (!known)
        return obj == &fake_object;
    *known = NULL;
    return GdipDisposeImage(obj) == 0;
}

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

/* Runs draw on the DC's Graphics; one whose DC is out (Graphics.GetHdc) is busy, so draw then goes through a second Graphics
   on the same surface. */
static int draw_on_dc(HDC dc, int (*draw)(void *graphics, const void *what), const void *what)
{
    void *graphics = NULL;
    int status = draw(dc, what);
    if (status == OBJECT_BUSY && GdipCreateFromHDC(dc, &graphics) == 0) {
        status = draw(graphics, what);
        GdipDeleteGraphics(graphics);
    }
    return status;
}

struct blit { int x, y, width, height, sx, sy; void *bitmap; };

static int draw_blit(void *graphics, const void *what)
{
    const struct blit *b = what;
    return GdipDrawImageRectRectI(graphics, b->bitmap, b->x, b->y, b->width, b->height, b->sx, b->sy, b->width, b->height,
        UNIT_PIXEL, NULL, NULL, NULL);
}

WINAPI BOOL BitBlt(HDC dst, int x, int y, int width, int height, HDC src, int sx, int sy, DWORD rop)
{
    struct memdc *m = src ? find_memdc(src) : NULL;
    struct blit b = { x, y, width, height, sx, sy, NULL };
    if (!dst || !m || dst == (HDC)&fake_object)
        return 1;
    b.bitmap = m->bitmap;
    return draw_on_dc(dst, draw_blit, &b) == 0;
}

WINAPI int ExcludeClipRect(HDC hdc, int left, int top, int right, int bottom)
{
    if (hdc && hdc != (HDC)&fake_object)
        GdipSetClipRectI(hdc, left, top, right - left, bottom - top, COMBINE_MODE_EXCLUDE);
    return 2; /* SIMPLEREGION */
}

struct pixel { int x, y; DWORD argb; };

static int draw_pixel(void *graphics, const void *what)
{
    const struct pixel *p = what;
    void *brush = NULL;
    int status = GdipCreateSolidFill(p->argb, &brush);
    if (status == 0) {
        status = GdipFillRectangleI(graphics, brush, p->x, p->y, 1, 1);
        GdipDeleteBrush(brush);
    }
    return status;
}

/* color is a COLORREF, 0x00BBGGRR */
WINAPI DWORD SetPixel(HDC hdc, int x, int y, DWORD color)
{
    struct pixel p = { x, y, 0xFF000000u | (color & 0xFF) << 16 | (color & 0xFF00) | (color >> 16 & 0xFF) };
    if (!hdc || hdc == (HDC)&fake_object || draw_on_dc(hdc, draw_pixel, &p) != 0)
        return (DWORD)-1;
    return color & 0xFFFFFF;
}
