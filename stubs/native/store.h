/* STAND-IN helpers shared by the two native stand-ins (libNtWebClientCom.so, libNtWebClientLog.so):
 * Mono's UTF-16 strings to UTF-8, and the one folder that holds the stand-ins' store. */
#ifndef NTWEBCLIENT_STORE_H
#define NTWEBCLIENT_STORE_H

#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define NT_SUCCESS 0
#define NT_FAILED (-1)

/* The store folder: $NTWEBCLIENT_STORE, or /tmp/ntwebclient when it is unset. */
static const char *store_dir(void)
{
    const char *dir = getenv("NTWEBCLIENT_STORE");
    return (dir != NULL && dir[0] != '\0') ? dir : "/tmp/ntwebclient";
}

/* Creates every folder of path (not its last part unless it ends in '/'). */
static void make_dirs(const char *path)
{
    char buf[4096];
    size_t i;
    snprintf(buf, sizeof buf, "%s", path);
    for (i = 1; buf[i] != '\0'; i++) {
        if (buf[i] == '/') {
            buf[i] = '\0';
            mkdir(buf, 0755);
            buf[i] = '/';
        }
    }
}

/* A UTF-16 string (NULL counts as empty) as a new UTF-8 string; the caller frees it. */
static char *utf8(const uint16_t *s)
{
    size_t n = 0, o = 0;
    char *out;
    if (s != NULL) {
        while (s[n] != 0) {
            n++;
        }
    }
    out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        }
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = '\0';
    return out;
}

#endif
