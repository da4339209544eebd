/* Stand-in for the native OCR engine opencv_lite340.dll (ocrInit/ocrPredict, cdecl) that OcrInterop.OcrEngine calls:
   reads the BMP bytes it is given with leptonica and returns the text that Debian's tesseract finds in them.
   ocrInit(model, dict): model is a tesseract .traineddata file, dict a text file of the characters that may come out. */
#include <leptonica/allheaders.h>
#include <tesseract/capi.h>
#include <pthread.h>
#include <stdio.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

static TessBaseAPI *api;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

EXPORT int ocrInit(const char *model, const char *dict)
{
    char datapath[4096], lang[256], chars[256] = "";
    const char *slash = strrchr(model, '/'), *dot = strstr(model, ".traineddata");
    FILE *f;
    int ok, c, n = 0;
    if (!slash || !dot || dot < slash || (size_t)(slash - model) >= sizeof datapath || (size_t)(dot - slash) > sizeof lang)
        return 0;
    snprintf(datapath, sizeof datapath, "%.*s", (int)(slash - model), model);
    snprintf(lang, sizeof lang, "%.*s", (int)(dot - slash - 1), slash + 1);
    if ((f = fopen(dict, "r")) == NULL)
        return 0;
    while ((c = fgetc(f)) != EOF && n < (int)sizeof chars - 1)
        if (c > ' ') chars[n++] = (char)c;
    chars[n] = 0;
    fclose(f);
    pthread_mutex_lock(&lock);
    if (api) TessBaseAPIDelete(api);
    api = TessBaseAPICreate();
    ok = TessBaseAPIInit3(api, datapath, lang) == 0;
    if (ok) {
        TessBaseAPISetVariable(api, "tessedit_char_whitelist", chars);
        TessBaseAPISetPageSegMode(api, PSM_SINGLE_LINE);
    } else {
        TessBaseAPIDelete(api);
        api = NULL;
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/* 0 = read (text, NUL-terminated UTF-8, in out), else an error code. */
EXPORT int ocrPredict(const unsigned char *image, int length, char *out, int outSize)
{
    PIX *pix, *gray, *big;
    char *text;
    l_float32 mean = 255;
    int ret = 1;
    /* the caller hands on the whole stream buffer: read only the bytes that the BMP header counts */
    if (length > 6 && image[0] == 'B' && image[1] == 'M') {
        int size = image[2] | image[3] << 8 | image[4] << 16 | image[5] << 24;
        if (size > 0 && size < length) length = size;
    }
    if (outSize < 1 || (pix = pixReadMem(image, (size_t)length)) == NULL)
        return 2;
    gray = pixConvertTo8(pix, 0);
    pixDestroy(&pix);
    /* screen text is small: enlarge it, and make the text dark on light as tesseract wants it */
    big = pixScale(gray, 4.0f, 4.0f);
    pixDestroy(&gray);
    pixGetAverageMasked(big, NULL, 0, 0, 1, L_MEAN_ABSVAL, &mean);
    if (mean < 128) pixInvert(big, big);
    pix = pixAddBorder(big, 20, 0xff);
    pixDestroy(&big);
    pthread_mutex_lock(&lock);
    if (api) {
        TessBaseAPISetImage2(api, pix);
        if ((text = TessBaseAPIGetUTF8Text(api)) != NULL) {
            snprintf(out, (size_t)outSize, "%s", text);
            TessDeleteText(text);
            ret = 0;
        }
    }
    pthread_mutex_unlock(&lock);
    pixDestroy(&pix);
    return ret;
}

__attribute__((destructor)) static void ocrEnd(void)
{
    if (api) TessBaseAPIDelete(api);
}
