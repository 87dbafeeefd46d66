/* Stand-in for kernel32.dll on this machine (loaded by Mono as libkernel32.so):
 * - GetPrivateProfileString / WritePrivateProfileString: real INI reading and writing (sections
 *   and keys case-insensitive, values trimmed, the default when missing, truncated to size-1;
 *   paths with '\' and any letter case; ANSI/UTF-8 files and UTF-16LE files with a BOM, which are
 *   written back as UTF-16LE).
 * - CreateFile / DeviceIoControl / CloseHandle for the USB hubs of the simulated USB tree
 *   (simdev.c; the hub paths setupapi.c lists): node information, connection information,
 *   connection driver key name, as USB.cs lays them out. Handles are small numbers (Int32).
 * Strings arrive as UTF-8 (Mono marshals CharSet.Ansi and CharSet.Auto so). */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "simdev.h"

/* ---------- files: Windows paths on this machine ---------- */

/* '\' → '/', then each missing part looked up without regard to case. */
static void map_path(const char *in, char *out, int size)
{
    char tmp[4096], *p, *part, *save = NULL;
    int i;
    sim_copy(tmp, in, sizeof(tmp));
    for (i = 0; tmp[i]; i++) if (tmp[i] == '\\') tmp[i] = '/';
    out[0] = 0;
    if (tmp[0] == '/') sim_copy(out, "/", size);
    p = tmp;
    for (part = strtok_r(p, "/", &save); part; part = strtok_r(NULL, "/", &save))
    {
        char cand[4096];
        FILE *probe;
        DIR *dir;
        struct dirent *e;
        snprintf(cand, sizeof(cand), "%s%s%s", out, (out[0] && out[strlen(out) - 1] != '/') ? "/" : "", part);
        if ((probe = fopen(cand, "r")) != NULL) { fclose(probe); sim_copy(out, cand, size); continue; }
        dir = opendir(out[0] ? out : ".");
        while (dir && (e = readdir(dir)) != NULL)
            if (!strcasecmp(e->d_name, part)) { part = e->d_name; break; }
        snprintf(cand, sizeof(cand), "%s%s%s", out, (out[0] && out[strlen(out) - 1] != '/') ? "/" : "", part);
        sim_copy(out, cand, size);
        if (dir) closedir(dir);
    }
}

/* The file as UTF-8 text; *utf16 tells whether it was UTF-16LE with a BOM. NULL when missing. */
static char *read_text(const char *path, int *utf16, long *len)
{
    FILE *f = fopen(path, "rb");
    unsigned char *raw;
    long n;
    *utf16 = 0;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    raw = malloc(n + 1);
    n = (long)fread(raw, 1, n, f);
    fclose(f);
    raw[n] = 0;
    if (n >= 2 && raw[0] == 0xFF && raw[1] == 0xFE)
    {
        char *out = malloc(n * 2 + 1);
        long i, o = 0;
        for (i = 2; i + 1 < n; i += 2)
        {
            unsigned c = raw[i] | (raw[i + 1] << 8);
            if (c >= 0xD800 && c < 0xDC00 && i + 3 < n)
            {
                unsigned lo = raw[i + 2] | (raw[i + 3] << 8);
                c = 0x10000 + ((c - 0xD800) << 10) + (lo - 0xDC00);
                i += 2;
            }
            if (c < 0x80) out[o++] = (char)c;
            else if (c < 0x800) { out[o++] = (char)(0xC0 | (c >> 6)); out[o++] = (char)(0x80 | (c & 0x3F)); }
            else if (c < 0x10000) { out[o++] = (char)(0xE0 | (c >> 12)); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
            else { out[o++] = (char)(0xF0 | (c >> 18)); out[o++] = (char)(0x80 | ((c >> 12) & 0x3F)); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
        }
        out[o] = 0;
        free(raw);
        *utf16 = 1;
        *len = o;
        return out;
    }
    if (n >= 3 && raw[0] == 0xEF && raw[1] == 0xBB && raw[2] == 0xBF)
    {
        memmove(raw, raw + 3, n - 2);
        n -= 3;
    }
    *len = n;
    return (char *)raw;
}

static int write_text(const char *path, const char *text, long n, int utf16)
{
    FILE *f = fopen(path, "wb");
    long i;
    if (!f) return 0;
    if (!utf16) fwrite(text, 1, n, f);
    else
    {
        fputc(0xFF, f);
        fputc(0xFE, f);
        for (i = 0; i < n;)
        {
            unsigned char b = (unsigned char)text[i];
            unsigned c;
            if (b < 0x80) { c = b; i += 1; }
            else if ((b & 0xE0) == 0xC0 && i + 1 < n) { c = ((b & 0x1F) << 6) | (text[i + 1] & 0x3F); i += 2; }
            else if ((b & 0xF0) == 0xE0 && i + 2 < n) { c = ((b & 0x0F) << 12) | ((text[i + 1] & 0x3F) << 6) | (text[i + 2] & 0x3F); i += 3; }
            else if ((b & 0xF8) == 0xF0 && i + 3 < n) { c = ((b & 0x07) << 18) | ((text[i + 1] & 0x3F) << 12) | ((text[i + 2] & 0x3F) << 6) | (text[i + 3] & 0x3F); i += 4; }
            else { c = b; i += 1; }
            if (c >= 0x10000)
            {
                c -= 0x10000;
                fputc((0xD800 + (c >> 10)) & 0xFF, f); fputc((0xD800 + (c >> 10)) >> 8, f);
                c = 0xDC00 + (c & 0x3FF);
            }
            fputc(c & 0xFF, f);
            fputc(c >> 8, f);
        }
    }
    fclose(f);
    return 1;
}

/* ---------- INI lines ---------- */

typedef struct {
    long start, end, next;   /* line text [start,end), next line at next */
    long a, b;               /* section name or key [a,b), trimmed */
    long va, vb;             /* value [va,vb), trimmed */
    int kind;                /* 0 other, 1 section, 2 key */
} ini_line;

static int is_sp(char c) { return c == ' ' || c == '\t'; }

static long next_line(const char *t, long n, long pos, ini_line *l)
{
    long i, e;
    l->start = pos;
    for (e = pos; e < n && t[e] != '\n' && t[e] != '\r'; e++) ;
    l->end = e;
    l->next = e;
    if (l->next < n && t[l->next] == '\r') l->next++;
    if (l->next < n && t[l->next] == '\n') l->next++;
    l->kind = 0;
    for (i = pos; i < e && is_sp(t[i]); i++) ;
    if (i < e && t[i] == '[')
    {
        long c;
        for (c = i + 1; c < e && t[c] != ']'; c++) ;
        l->a = i + 1;
        l->b = c;
        while (l->a < l->b && is_sp(t[l->a])) l->a++;
        while (l->b > l->a && is_sp(t[l->b - 1])) l->b--;
        l->kind = 1;
    }
    else if (i < e && t[i] != ';')
    {
        long q;
        for (q = i; q < e && t[q] != '='; q++) ;
        if (q < e)
        {
            l->a = i;
            l->b = q;
            while (l->b > l->a && is_sp(t[l->b - 1])) l->b--;
            l->va = q + 1;
            l->vb = e;
            while (l->va < l->vb && is_sp(t[l->va])) l->va++;
            while (l->vb > l->va && is_sp(t[l->vb - 1])) l->vb--;
            l->kind = 2;
        }
    }
    return l->next;
}

static int same(const char *t, long a, long b, const char *s)
{
    return (long)strlen(s) == b - a && strncasecmp(t + a, s, b - a) == 0;
}

/* Finds the section: *sec_line = its header line, *sec_end = where its last key line ends
 * (after the line break), *key_line = the key's line. Returns 0 no section, 1 section, 2 key. */
static int ini_find(const char *t, long n, const char *section, const char *key,
                    ini_line *sec_line, long *sec_end, ini_line *key_line)
{
    ini_line l;
    long pos = 0;
    int in = 0, found = 0;
    while (pos < n)
    {
        pos = next_line(t, n, pos, &l);
        if (l.kind == 1)
        {
            if (in) break;
            if (section && same(t, l.a, l.b, section)) { in = 1; found = 1; *sec_line = l; *sec_end = l.next; }
            continue;
        }
        if (!in) continue;
        if (l.kind == 2)
        {
            *sec_end = l.next;
            if (key && same(t, l.a, l.b, key)) { *key_line = l; return 2; }
        }
    }
    return found;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                     char *buf, unsigned int size, const char *file)
{
    char path[4096];
    int utf16;
    long n, va = 0, vb = 0;
    char *t;
    ini_line sec, kl;
    long sec_end;
    const char *val;
    unsigned int len;

    if (!buf || size == 0) return 0;
    if (!def) def = "";
    map_path(file ? file : "", path, sizeof(path));
    t = read_text(path, &utf16, &n);
    if (t && section && key && ini_find(t, n, section, key, &sec, &sec_end, &kl) == 2)
    {
        va = kl.va;
        vb = kl.vb;
        /* a value in matching quotes loses them */
        if (vb - va >= 2 && (t[va] == '"' || t[va] == '\'') && t[vb - 1] == t[va]) { va++; vb--; }
        val = t + va;
        len = (unsigned int)(vb - va);
    }
    else
    {
        val = def;
        len = (unsigned int)strlen(def);
        while (len > 0 && is_sp(def[len - 1])) len--;
    }
    if (len > size - 1) len = size - 1;
    memcpy(buf, val, len);
    buf[len] = 0;
    free(t);
    return len;
}

/* Adds or replaces key=value in the section (adding the section at the end); a NULL value
 * removes the key, a NULL key the whole section. Non-zero on success. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    char path[4096];
    int utf16 = 0, found;
    long n = 0, cut_a, cut_b, outn;
    char *t, *out;
    const char *nl;
    char add[8192];
    ini_line sec, kl;
    long sec_end = 0;

    if (!section) return 0;
    map_path(file ? file : "", path, sizeof(path));
    t = read_text(path, &utf16, &n);
    if (!t) { t = calloc(1, 1); n = 0; }
    nl = (n == 0 || strstr(t, "\r\n")) ? "\r\n" : "\n";
    found = ini_find(t, n, section, key, &sec, &sec_end, &kl);
    add[0] = 0;
    if (!key)
    {
        if (!found) { free(t); return 1; }
        cut_a = sec.start;
        cut_b = sec_end;
        /* the section runs to the next section header */
        {
            ini_line l;
            long pos = sec.next;
            cut_b = n;
            while (pos < n) { long at = pos; pos = next_line(t, n, pos, &l); if (l.kind == 1) { cut_b = at; break; } }
        }
    }
    else if (found == 2)
    {
        cut_a = kl.start;
        cut_b = kl.next;
        if (value) snprintf(add, sizeof(add), "%s=%s%s", key, value, nl);
    }
    else if (!value)
    {
        free(t);
        return 1;
    }
    else if (found == 1)
    {
        cut_a = cut_b = sec_end;
        if (sec_end == n && n > 0 && t[n - 1] != '\n' && t[n - 1] != '\r')
            snprintf(add, sizeof(add), "%s%s=%s%s", nl, key, value, nl);
        else
            snprintf(add, sizeof(add), "%s=%s%s", key, value, nl);
    }
    else
    {
        cut_a = cut_b = n;
        snprintf(add, sizeof(add), "%s[%s]%s%s=%s%s",
                 (n > 0 && t[n - 1] != '\n' && t[n - 1] != '\r') ? nl : "", section, nl, key, value, nl);
    }
    outn = cut_a + (long)strlen(add) + (n - cut_b);
    out = malloc(outn + 1);
    memcpy(out, t, cut_a);
    memcpy(out + cut_a, add, strlen(add));
    memcpy(out + cut_a + strlen(add), t + cut_b, n - cut_b);
    found = write_text(path, out, outn, utf16);
    free(out);
    free(t);
    return found;
}

/* ---------- USB hubs of the simulated tree ---------- */

#define HUB_HANDLE_BASE 0x1000
#define IOCTL_USB_GET_NODE_INFORMATION 0x220408
#define IOCTL_USB_GET_NODE_CONNECTION_INFORMATION_EX 0x220448
#define IOCTL_USB_GET_NODE_CONNECTION_DRIVERKEY_NAME 0x220420

void *CreateFile(const char *name, int access, int share, void *security, int disposition, int flags, void *tmpl)
{
    sim_list list;
    int i;
    sim_load(&list);
    for (i = 0; name && i < list.hubs; i++)
        if (!strcasecmp(list.hub[i].path, name)) return (void *)(intptr_t)(HUB_HANDLE_BASE + i);
    return (void *)(intptr_t)-1;
}

int CloseHandle(void *handle)
{
    return (intptr_t)handle != -1;
}

int DeviceIoControl(void *handle, int code, void *in, int in_size, void *out, int out_size, int *returned, void *overlapped)
{
    sim_list list;
    unsigned char *o = out;
    int hub = (int)((intptr_t)handle - HUB_HANDLE_BASE), port, d;

    sim_load(&list);
    if (returned) *returned = 0;
    if (hub < 0 || hub >= list.hubs || !o) return 0;
    port = in && in_size >= 4 ? *(int *)in : 0;
    d = sim_drive_on_port(&list, hub, port);
    switch (code)
    {
    case IOCTL_USB_GET_NODE_INFORMATION:   /* USB_NODE_INFORMATION, 76 bytes */
        if (out_size < 76) return 0;
        memset(o, 0, 76);
        o[4] = 9;                          /* bDescriptorLength */
        o[5] = 0x29;                       /* hub descriptor */
        o[6] = (unsigned char)list.hub[hub].ports;
        o[75] = hub > 0;                   /* HubIsBusPowered: external hubs */
        if (returned) *returned = 76;
        return 1;
    case IOCTL_USB_GET_NODE_CONNECTION_INFORMATION_EX:   /* 35 bytes, packed */
        if (out_size < 35 || port < 1 || port > list.hub[hub].ports) return 0;
        memset(o, 0, 35);
        *(int *)o = port;
        if (d >= 0)
        {
            unsigned vid = (unsigned)strtoul(list.drive[d].vid, NULL, 16), pid = (unsigned)strtoul(list.drive[d].pid, NULL, 16);
            o[4] = 18;                     /* device descriptor */
            o[5] = 1;
            o[6] = 0x00; o[7] = 0x02;      /* bcdUSB 2.00 */
            o[11] = 64;
            o[12] = vid & 0xFF; o[13] = vid >> 8;
            o[14] = pid & 0xFF; o[15] = pid >> 8;
            o[16] = 0x00; o[17] = 0x01;
            o[18] = 1; o[19] = 2; o[20] = 3; o[21] = 1;
            o[22] = 1;                     /* CurrentConfigurationValue */
            o[23] = 2;                     /* high speed */
            o[24] = 0;                     /* DeviceIsHub */
            o[25] = (unsigned char)(hub * 16 + port);
            o[27] = 2;                     /* NumberOfOpenPipes */
            o[31] = 1;                     /* DeviceConnected */
        }
        if (returned) *returned = 35;
        return 1;
    case IOCTL_USB_GET_NODE_CONNECTION_DRIVERKEY_NAME:   /* index 0, length 4, name 8 */
        if (d < 0 || out_size < 16) return 0;
        memset(o + 4, 0, out_size - 4);
        sim_driver_key(d, (char *)o + 8, out_size - 8);
        *(int *)(o + 4) = (int)strlen((char *)o + 8) + 1;
        if (returned) *returned = out_size;
        return 1;
    }
    return 0;
}
