/*
 * Stand-in for the Windows print spooler (winspool.drv), which this machine lacks. Built by gcc into
 * a native library named winspool.drv, so the PosPrinter plug-in's own DllImports run unchanged.
 * The printers are the names listed, separated by ';', in the environment variable
 * WINSPOOL_PRINTERS; each RAW job is written to <WINSPOOL_DIR>/<job id>.prn, or to the document's
 * output file when it names one. Only the functions the plug-in calls; errors set errno.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>

typedef struct { uint32_t Flags; char16_t *pDescription; char16_t *pName; char16_t *pComment; } PRINTER_INFO_1W;
typedef struct { char16_t *pDocName; char16_t *pOutputFile; char16_t *pDatatype; } DOC_INFO_1W;
typedef struct { FILE *job; uint32_t id; char path[4096]; } PRINTER;

/* UTF-16 to UTF-8; characters beyond the basic plane become '?'. */
static void to_utf8(const char16_t *s, char *out, size_t n)
{
    size_t i = 0;
    for (; s && *s && i + 4 < n; s++) {
        char16_t c = *s;
        if (c < 0x80) out[i++] = (char)c;
        else if (c < 0x800) { out[i++] = (char)(0xC0 | c >> 6); out[i++] = (char)(0x80 | (c & 0x3F)); }
        else if (c >= 0xD800 && c < 0xE000) out[i++] = '?';
        else { out[i++] = (char)(0xE0 | c >> 12); out[i++] = (char)(0x80 | (c >> 6 & 0x3F)); out[i++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[i] = 0;
}

/* UTF-8 (n bytes) to UTF-16 with terminator; returns the units written, or needed when out is NULL. */
static size_t to_utf16(const char *s, size_t n, char16_t *out)
{
    size_t k = 0;
    for (size_t i = 0; i < n; k++) {
        unsigned char c = (unsigned char)s[i];
        char16_t u;
        if (c < 0x80) { u = c; i += 1; }
        else if (c < 0xE0 && i + 1 < n) { u = (char16_t)((c & 0x1F) << 6 | (s[i + 1] & 0x3F)); i += 2; }
        else if (c < 0xF0 && i + 2 < n) { u = (char16_t)((c & 0x0F) << 12 | (s[i + 1] & 0x3F) << 6 | (s[i + 2] & 0x3F)); i += 3; }
        else { u = '?'; i += 1; }
        if (out) out[k] = u;
    }
    if (out) out[k] = 0;
    return k + 1;
}

/* Calls each listed printer name (start, length) until it returns non-zero. */
static int for_each_printer(int (*f)(const char *, size_t, void *), void *arg)
{
    const char *list = getenv("WINSPOOL_PRINTERS");
    while (list && *list) {
        const char *end = strchr(list, ';');
        size_t len = end ? (size_t)(end - list) : strlen(list);
        if (len > 0 && f(list, len, arg)) return 1;
        list += len + (end ? 1 : 0);
    }
    return 0;
}

typedef struct { uint8_t *buf; uint32_t count; size_t strings; char16_t *next; PRINTER_INFO_1W *info; } ENUM;

static int count_printer(const char *name, size_t len, void *arg)
{
    ENUM *e = arg;
    e->count++;
    e->strings += to_utf16(name, len, NULL);
    return 0;
}

static int fill_printer(const char *name, size_t len, void *arg)
{
    ENUM *e = arg;
    PRINTER_INFO_1W *info = e->info++;
    info->Flags = 0;
    info->pName = info->pDescription = e->next;
    e->next += to_utf16(name, len, e->next);
    info->pComment = e->next;
    *e->next++ = 0;
    return 0;
}

int EnumPrintersW(uint32_t flags, char16_t *name, uint32_t level, uint8_t *buf, uint32_t cb, uint32_t *needed, uint32_t *returned)
{
    ENUM e = { 0 };
    for_each_printer(count_printer, &e);
    *needed = (uint32_t)(e.count * sizeof(PRINTER_INFO_1W) + (e.strings + e.count) * sizeof(char16_t));
    *returned = 0;
    if (e.count == 0) return 1;
    if (buf == NULL || cb < *needed) { errno = ENOBUFS; return 0; }
    e.info = (PRINTER_INFO_1W *)buf;
    e.next = (char16_t *)(buf + e.count * sizeof(PRINTER_INFO_1W));
    for_each_printer(fill_printer, &e);
    *returned = e.count;
    return 1;
}

static int same_printer(const char *name, size_t len, void *arg)
{
    return strlen(arg) == len && strncmp(name, arg, len) == 0;
}

int OpenPrinterW(char16_t *name, void **handle, void *defaults)
{
    char utf8[1024];
    to_utf8(name, utf8, sizeof utf8);
    *handle = NULL;
    if (!for_each_printer(same_printer, utf8)) { errno = ENODEV; return 0; }
    *handle = calloc(1, sizeof(PRINTER));
    return *handle != NULL;
}

/* Job ids count up in <WINSPOOL_DIR>/.lastjob. */
static uint32_t next_job_id(void)
{
    const char *dir = getenv("WINSPOOL_DIR");
    char path[4096];
    uint32_t id = 0;
    if (!dir) return 1;
    snprintf(path, sizeof path, "%s/.lastjob", dir);
    FILE *f = fopen(path, "r");
    if (f) { if (fscanf(f, "%u", &id) != 1) id = 0; fclose(f); }
    f = fopen(path, "w");
    if (f) { fprintf(f, "%u\n", ++id); fclose(f); }
    return f ? id : 0;
}

uint32_t StartDocPrinterW(PRINTER *p, uint32_t level, DOC_INFO_1W *doc)
{
    const char *dir = getenv("WINSPOOL_DIR");
    uint32_t id = next_job_id();
    if (id == 0) return 0;
    if (doc->pOutputFile && doc->pOutputFile[0]) to_utf8(doc->pOutputFile, p->path, sizeof p->path);
    else if (dir) snprintf(p->path, sizeof p->path, "%s/%u.prn", dir, id);
    else { errno = ENOENT; return 0; }
    p->job = fopen(p->path, "wb");
    if (!p->job) return 0;
    p->id = id;
    return id;
}

int StartPagePrinter(PRINTER *p) { return p->job != NULL; }

int EndPagePrinter(PRINTER *p) { return p->job != NULL; }

int WritePrinter(PRINTER *p, const void *data, int32_t count, int32_t *written)
{
    *written = p->job ? (int32_t)fwrite(data, 1, (size_t)count, p->job) : 0;
    return p->job && *written == count;
}

int EndDocPrinter(PRINTER *p)
{
    int ok = p->job && fclose(p->job) == 0;
    p->job = NULL;
    return ok;
}

/* Command 3 (JOB_CONTROL_CANCEL) drops the job's file. */
int SetJobW(PRINTER *p, uint32_t id, uint32_t level, void *job, uint32_t command)
{
    if (command != 3 || id != p->id) return 1;
    if (p->job) fclose(p->job);
    p->job = NULL;
    return remove(p->path) == 0;
}

int ClosePrinter(PRINTER *p)
{
    if (p->job) fclose(p->job);
    free(p);
    return 1;
}
