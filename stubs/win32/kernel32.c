/* Stand-in for the Windows kernel32 profile (.ini file) functions that RasDriver's INIFile
 * P/Invokes: GetPrivateProfileString, WritePrivateProfileString, GetPrivateProfileSection and
 * GetPrivateProfileSectionNames. Built into libkernel32.so beside the program; Mono passes the
 * strings as UTF-8. Semantics as Windows documents them: section and key names match without
 * regard to case, values are trimmed (and lose enclosing quotes when read as a string), lines
 * starting with ';' are comments, backslashes in paths are directory separators. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <unistd.h>

typedef struct {
    size_t start, end, next;      /* line is [start,end) without "\r\n"; next line at next */
    int type;                     /* 0 blank/comment, 1 section header, 2 key line */
    const char *name; size_t nlen;
    const char *val; size_t vlen; /* val NULL: key line without '=' */
} line_t;

static char *fix_path(const char *p)
{
    char *s = strdup(p);
    for (char *c = s; *c; c++) if (*c == '\\') *c = '/';
    return s;
}

static char *load(const char *path, size_t *len)
{
    char *p = fix_path(path);
    FILE *f = fopen(p, "rb");
    free(p);
    if (!f) return NULL;
    size_t cap = 4096, n = 0, r;
    char *d = malloc(cap + 1);
    while ((r = fread(d + n, 1, cap - n, f)) > 0)
        if ((n += r) == cap) d = realloc(d, (cap *= 2) + 1);
    fclose(f);
    d[n] = 0;
    *len = n;
    return d;
}

static int blank(char c) { return c == ' ' || c == '\t'; }

static void trim(const char **s, size_t *n)
{
    while (*n && blank(**s)) { (*s)++; (*n)--; }
    while (*n && (blank((*s)[*n - 1]) || (*s)[*n - 1] == '\r')) (*n)--;
}

/* Reads the line at pos; returns 0 at end of data. */
static int parse(const char *d, size_t len, size_t pos, line_t *l)
{
    if (pos == 0 && len >= 3 && !memcmp(d, "\xEF\xBB\xBF", 3)) pos = 3;  /* UTF-8 BOM */
    if (pos >= len) return 0;
    const char *nl = memchr(d + pos, '\n', len - pos);
    l->start = pos;
    l->next = nl ? (size_t)(nl - d) + 1 : len;
    l->end = nl ? (size_t)(nl - d) : len;
    if (l->end > pos && d[l->end - 1] == '\r') l->end--;
    const char *s = d + pos; size_t n = l->end - pos;
    trim(&s, &n);
    l->type = 0; l->val = NULL; l->vlen = 0;
    if (n == 0 || *s == ';') return 1;
    if (*s == '[') {
        const char *e = memchr(s, ']', n);
        l->type = 1; l->name = s + 1; l->nlen = (e ? (size_t)(e - s) : n) - 1;
        trim(&l->name, &l->nlen);
        return 1;
    }
    const char *eq = memchr(s, '=', n);
    l->type = 2; l->name = s; l->nlen = eq ? (size_t)(eq - s) : n;
    trim(&l->name, &l->nlen);
    if (eq) { l->val = eq + 1; l->vlen = n - (size_t)(eq + 1 - s); trim(&l->val, &l->vlen); }
    return 1;
}

static int same(const char *a, size_t n, const char *b)
{
    return strlen(b) == n && strncasecmp(a, b, n) == 0;
}

/* Finds the first section named sec: *hdr = its header line start, *body = first line after
 * the header, *stop = start of the next section header (or len). */
static int find_section(const char *d, size_t len, const char *sec, size_t *hdr, size_t *body, size_t *stop)
{
    line_t l; size_t pos = 0; int in = 0;
    while (parse(d, len, pos, &l)) {
        if (l.type == 1) {
            if (in) { *stop = l.start; return 1; }
            if (same(l.name, l.nlen, sec)) { in = 1; *hdr = l.start; *body = l.next; }
        }
        pos = l.next;
    }
    *stop = len;
    return in;
}

static int find_key(const char *d, size_t body, size_t stop, const char *key, line_t *out)
{
    size_t pos = body;
    while (pos < stop && parse(d, stop, pos, out)) {
        if (out->type == 2 && same(out->name, out->nlen, key)) return 1;
        pos = out->next;
    }
    return 0;
}

/* Copies n bytes of s into buf of size bytes (truncating at a UTF-8 character boundary). */
static int copy_out(char *buf, int size, const char *s, size_t n)
{
    if (n > (size_t)size - 1) {
        n = (size_t)size - 1;
        while (n && ((unsigned char)s[n] & 0xC0) == 0x80) n--;
    }
    memcpy(buf, s, n);
    buf[n] = 0;
    return (int)n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buf, int size, const char *file)
{
    if (!buf || size <= 0) return 0;
    size_t len, hdr, body, stop;
    line_t l;
    char *d = file ? load(file, &len) : NULL;
    int r;
    if (d && section && key && find_section(d, len, section, &hdr, &body, &stop)
          && find_key(d, body, stop, key, &l)) {
        const char *v = l.val ? l.val : ""; size_t n = l.vlen;
        if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) { v++; n -= 2; }
        r = copy_out(buf, size, v, n);
    } else {
        const char *v = def ? def : ""; size_t n = strlen(v);
        while (n && blank(v[n - 1])) n--;
        r = copy_out(buf, size, v, n);
    }
    free(d);
    return r;
}

/* Appends s (n bytes) plus a NUL to a double-NUL-terminated list; returns 0 when it is full. */
static int put(char *buf, unsigned size, unsigned *pos, const char *s, size_t n, const char *s2, size_t n2)
{
    if (*pos + n + n2 + 2 > size) {             /* truncated: list ends at size-2 */
        size_t room = size - 2 - *pos;
        if (n > room) n = room;
        memcpy(buf + *pos, s, n);
        if (n < room) memcpy(buf + *pos + n, s2, room - n < n2 ? room - n : n2);
        buf[size - 2] = buf[size - 1] = 0;
        *pos = size - 2;
        return 0;
    }
    memcpy(buf + *pos, s, n); memcpy(buf + *pos + n, s2, n2);
    *pos += n + n2; buf[(*pos)++] = 0;
    return 1;
}

int GetPrivateProfileSection(const char *section, char *buf, int size, const char *file)
{
    if (!buf || size < 2) return 0;
    buf[0] = buf[1] = 0;
    size_t len, hdr, body, stop, p;
    unsigned pos = 0;
    line_t l;
    char *d = file ? load(file, &len) : NULL;
    if (d && section && find_section(d, len, section, &hdr, &body, &stop)) {
        for (p = body; p < stop && parse(d, stop, p, &l); p = l.next) {
            if (l.type != 2) continue;
            if (l.val) {
                char *kv = malloc(l.nlen + 1 + l.vlen);
                memcpy(kv, l.name, l.nlen); kv[l.nlen] = '=';
                if (!put(buf, size, &pos, kv, l.nlen + 1, l.val, l.vlen)) { free(kv); break; }
                free(kv);
            } else if (!put(buf, size, &pos, l.name, l.nlen, "", 0)) break;
        }
        buf[pos] = 0;
    }
    free(d);
    return (int)pos;
}

uint32_t GetPrivateProfileSectionNames(char *buf, uint32_t size, const char *file)
{
    if (!buf || size < 2) return 0;
    buf[0] = buf[1] = 0;
    size_t len, p = 0;
    unsigned pos = 0;
    line_t l;
    char *d = file ? load(file, &len) : NULL;
    if (d) {
        for (; parse(d, len, p, &l); p = l.next)
            if (l.type == 1 && !put(buf, size, &pos, l.name, l.nlen, "", 0)) break;
        buf[pos] = 0;
    }
    free(d);
    return pos;
}

/* Creates or replaces key=value in section; a NULL value deletes the key, a NULL key the
 * whole section. Returns nonzero on success. */
int64_t WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    if (!section || !file) return 0;
    size_t len = 0, hdr, body, stop, cut_a, cut_b;
    line_t l;
    char *d = load(file, &len);
    if (!d) { d = strdup(""); len = 0; }
    const char *eol = (strstr(d, "\r\n") || !strchr(d, '\n')) ? "\r\n" : "\n";
    char *ins = NULL;                              /* text put in place of [cut_a,cut_b) */
    size_t il = 0;
    int found = find_section(d, len, section, &hdr, &body, &stop);
    if (!key) {                                    /* delete the section */
        if (!found) { free(d); return 1; }
        cut_a = hdr; cut_b = stop;
    } else if (found && find_key(d, body, stop, key, &l)) {
        cut_a = l.start; cut_b = l.next;           /* replace or delete the key line */
        if (value) {
            il = l.nlen + strlen(value) + 4;
            ins = malloc(il);
            il = sprintf(ins, "%.*s=%s%s", (int)l.nlen, l.name, value, eol);
        }
    } else {
        if (!value) { free(d); return 1; }
        size_t at = found ? body : len, p;
        if (found)                                 /* after the section's last non-blank line */
            for (p = body; p < stop && parse(d, stop, p, &l); p = l.next)
                if (l.type != 0 || l.end > l.start) at = l.next;
        int need_nl = at > 0 && d[at - 1] != '\n';
        il = strlen(section) + strlen(key) + strlen(value) + 16;
        ins = malloc(il);
        il = sprintf(ins, "%s", need_nl ? eol : "");
        if (!found) il += sprintf(ins + il, "[%s]%s", section, eol);
        il += sprintf(ins + il, "%s=%s%s", key, value, eol);
        cut_a = cut_b = at;
    }
    char *path = fix_path(file);
    char *tmp = malloc(strlen(path) + 16);
    sprintf(tmp, "%s.%d.tmp", path, (int)getpid());
    FILE *f = fopen(tmp, "wb");
    int ok = f != NULL;
    if (f) {
        ok = fwrite(d, 1, cut_a, f) == cut_a && fwrite(ins ? ins : "", 1, il, f) == il
             && fwrite(d + cut_b, 1, len - cut_b, f) == len - cut_b;
        ok = (fclose(f) == 0) && ok && rename(tmp, path) == 0;
        if (!ok) remove(tmp);
    }
    free(tmp); free(path); free(ins); free(d);
    return ok;
}
