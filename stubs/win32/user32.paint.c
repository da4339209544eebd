/* Stand-in for user32.dll's painting calls (BeginPaint/EndPaint, GetDC/ReleaseDC; see README, stubs/). The program runs in Mono,
   whose WinForms windows (XplatUI) have no Win32 update region: BeginPaint/EndPaint validate the window the way Mono's own WM_PAINT
   does (XplatUI.PaintEventStart/PaintEventEnd), else Mono sends WM_PAINT again and again; GetDC(hwnd) gives the window's
   System.Drawing.Graphics (Graphics.FromHwnd) as the DC, which Graphics.FromHdc takes (libgdiplus's HDC is its GpGraphics).
   The screen's DC (GetDC(NULL)) is a dummy handle, and outside a Mono process every call answers plainly. */
#include "win32.h"

typedef struct MonoObject MonoObject;
typedef struct MonoImage MonoImage;
typedef struct MonoClass MonoClass;
typedef struct MonoMethod MonoMethod;
#define WEAK __attribute__((weak))
extern MonoImage *mono_image_loaded(const char *name) WEAK;
extern MonoClass *mono_class_from_name(MonoImage *image, const char *ns, const char *name) WEAK;
extern MonoMethod *mono_class_get_method_from_name(MonoClass *klass, const char *name, int params) WEAK;
extern MonoObject *mono_runtime_invoke(MonoMethod *method, void *obj, void **params, MonoObject **exc) WEAK;
extern void *mono_object_unbox(MonoObject *obj) WEAK;
extern uint32_t mono_gchandle_new(MonoObject *obj, int pinned) WEAK;
extern MonoObject *mono_gchandle_get_target(uint32_t handle) WEAK;
extern void mono_gchandle_free(uint32_t handle) WEAK;

typedef struct { int32_t msg; HWND hwnd; LPARAM lParam; WPARAM wParam; LRESULT result; } MESSAGE; /* System.Windows.Forms.Message */
typedef struct { HDC hdc; BOOL fErase; RECT rcPaint; BOOL fRestore, fIncUpdate; BYTE rgbReserved[32]; } PAINTSTRUCT;

static int fake_dc;

/* paints begun (key: window) and DCs given out (key: DC), each holding its managed object */
static struct { void *key; uint32_t handle; } held[32];

static void hold(void *key, MonoObject *obj)
{
    for (int i = 0; i < 32; i++)
        if (!held[i].key) { held[i].key = key; held[i].handle = mono_gchandle_new(obj, 0); return; }
}

static MonoObject *release(void *key)
{
    for (int i = 0; i < 32; i++)
        if (held[i].key == key) {
            MonoObject *obj = mono_gchandle_get_target(held[i].handle);
            mono_gchandle_free(held[i].handle);
            held[i].key = NULL;
            return obj;
        }
    return NULL;
}

static MonoObject *invoke(const char *assembly, const char *cls, const char *name, int count, void *obj, void **args)
{
    MonoImage *image = mono_image_loaded ? mono_image_loaded(assembly) : NULL;
    MonoClass *klass = image ? mono_class_from_name(image, assembly, cls) : NULL;
    MonoMethod *method = klass ? mono_class_get_method_from_name(klass, name, count) : NULL;
    MonoObject *exc = NULL, *result;
    if (!method)
        return NULL;
    result = mono_runtime_invoke(method, obj, args, &exc);
    return exc ? NULL : result;
}

WINAPI HDC BeginPaint(HWND hwnd, PAINTSTRUCT *ps)
{
    MESSAGE m = { 15 /* WM_PAINT */, hwnd };
    uint8_t client = 1;
    void *args[] = { &m, &hwnd, &client };
    MonoObject *pevent = invoke("System.Windows.Forms", "XplatUI", "PaintEventStart", 3, NULL, args);
    memset(ps, 0, sizeof *ps);
    ps->hdc = &fake_dc;
    if (pevent)
        hold(hwnd, pevent);
    return ps->hdc;
}

WINAPI BOOL EndPaint(HWND hwnd, const PAINTSTRUCT *ps)
{
    MESSAGE m = { 15 /* WM_PAINT */, hwnd };
    uint8_t client = 1;
    MonoObject *pevent = release(hwnd);
    void *args[] = { &m, &hwnd, &client, pevent };
    if (pevent)
        invoke("System.Windows.Forms", "XplatUI", "PaintEventEnd", 4, NULL, args);
    return 1;
}

WINAPI HDC GetDC(HWND hwnd)
{
    void *args[] = { &hwnd };
    MonoObject *graphics = hwnd ? invoke("System.Drawing", "Graphics", "FromHwnd", 1, NULL, args) : NULL;
    MonoObject *hdc = graphics ? invoke("System.Drawing", "Graphics", "GetHdc", 0, graphics, NULL) : NULL;
    if (!hdc)
        return &fake_dc;
    hold(*(HDC *)mono_object_unbox(hdc), graphics);
    return *(HDC *)mono_object_unbox(hdc);
}

int release_window_dc(HDC hdc); /* user32.dc.c */

WINAPI int ReleaseDC(HWND hwnd, HDC hdc)
{
    void *args[] = { &hdc };
    MonoObject *graphics = release_window_dc(hdc) ? NULL : release(hdc);
    if (graphics) {
        invoke("System.Drawing", "Graphics", "ReleaseHdc", 1, graphics, args);
        invoke("System.Drawing", "Graphics", "Dispose", 0, graphics, NULL);
    }
    return 1;
}
