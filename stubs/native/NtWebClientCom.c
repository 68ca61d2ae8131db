/* STAND-IN for the product's native NtWebClientCom.dll (declared in NtComDllCtrl), built as
 * libNtWebClientCom.so. Everything lives in plain files under one folder, $NTWEBCLIENT_STORE
 * (default /tmp/ntwebclient):
 *   HKCU/<key>/<entry>, HKLM/<key>/<entry>   registry entries (id 0, 1), the value as UTF-8 text
 *   LogLevel/<module>                        log level of a module (1 when missing)
 *   PrnInfo/<key1>_<key2>_<key>, CutInfo/<key1>_<key2>_<folder>, WinInfo/<key1>_<key2>,
 *   EllerenEnvInfo/<key1>_<key2>             protected records, one field a line
 * Names are percent-encoded but for letters, digits, '.', '_' and '-'. Strings arrive as UTF-16;
 * StringBuilder buffers are UTF-8. The licence entry points (CheckSerialkey, GetRlArgKey) always
 * refuse. */
#include <dirent.h>
#include <unistd.h>
#include "store.h"

/* Size of the caller's StringBuilder buffers: REG_MAX_KEY_SIZE / RES_MAX_SIZE, CODE_MAX_KEY_SIZE,
 * CODE_MAX_IV_SIZE. */
#define VALUE_SIZE 256
#define KEY_SIZE 33
#define IV_SIZE 17
#define MAX_FIELDS 11

static void encode(char *out, size_t size, const char *name)
{
    static const char *hex = "0123456789ABCDEF";
    size_t o = 0;
    for (const unsigned char *p = (const unsigned char *)name; *p != '\0' && o + 4 < size; p++) {
        if ((*p >= 'a' && *p <= 'z') || (*p >= 'A' && *p <= 'Z') || (*p >= '0' && *p <= '9')
            || *p == '.' || *p == '_' || *p == '-') {
            out[o++] = (char)*p;
        } else {
            out[o++] = '%';
            out[o++] = hex[*p >> 4];
            out[o++] = hex[*p & 15];
        }
    }
    out[o] = '\0';
}

/* <store>/<folder>/<encoded name>, or the folder alone when name is NULL. */
static void store_path(char *out, size_t size, const char *folder, const char *name)
{
    char enc[2048];
    if (name == NULL) {
        snprintf(out, size, "%s/%s", store_dir(), folder);
    } else {
        encode(enc, sizeof enc, name);
        snprintf(out, size, "%s/%s/%s", store_dir(), folder, enc);
    }
}

static void entry_path(char *out, size_t size, int id, const uint16_t *subkey, const uint16_t *key)
{
    char folder[2100], enc[2048];
    char *k = utf8(subkey);
    encode(enc, sizeof enc, k);
    snprintf(folder, sizeof folder, "%s/%s", id == 0 ? "HKCU" : "HKLM", enc);
    free(k);
    k = key != NULL ? utf8(key) : NULL;
    store_path(out, size, folder, k);
    free(k);
}

/* Copies text into a caller's buffer of size bytes, cut short if needed. */
static void put(char *buf, size_t size, const char *text)
{
    if (buf != NULL) {
        snprintf(buf, size, "%s", text);
    }
}

static int write_text(const char *path, const char *text)
{
    FILE *f;
    make_dirs(path);
    f = fopen(path, "w");
    if (f == NULL) {
        return NT_FAILED;
    }
    fputs(text, f);
    return fclose(f) == 0 ? NT_SUCCESS : NT_FAILED;
}

/* Reads a whole file into buf (size bytes); NT_FAILED when it does not exist. */
static int read_text(const char *path, char *buf, size_t size)
{
    size_t n;
    FILE *f = fopen(path, "r");
    if (f == NULL) {
        return NT_FAILED;
    }
    n = fread(buf, 1, size - 1, f);
    buf[n] = '\0';
    fclose(f);
    return NT_SUCCESS;
}

/* A record: each field on its own line, with '\\' and newlines escaped. */
static int write_record(const char *path, int count, const uint16_t **fields)
{
    FILE *f;
    make_dirs(path);
    f = fopen(path, "w");
    if (f == NULL) {
        return NT_FAILED;
    }
    for (int i = 0; i < count; i++) {
        char *v = utf8(fields[i]);
        for (char *p = v; *p != '\0'; p++) {
            if (*p == '\\' || *p == '\n') {
                fputc('\\', f);
                fputc(*p == '\n' ? 'n' : '\\', f);
            } else {
                fputc(*p, f);
            }
        }
        fputc('\n', f);
        free(v);
    }
    return fclose(f) == 0 ? NT_SUCCESS : NT_FAILED;
}

static int read_record(const char *path, int count, char **bufs)
{
    char line[VALUE_SIZE * 2 + 2];
    FILE *f = fopen(path, "r");
    if (f == NULL) {
        return NT_FAILED;
    }
    for (int i = 0; i < count; i++) {
        size_t o = 0;
        char value[VALUE_SIZE * 2 + 2];
        if (fgets(line, sizeof line, f) == NULL) {
            line[0] = '\0';
        }
        for (char *p = line; *p != '\0' && *p != '\n'; p++) {
            if (*p == '\\' && p[1] != '\0') {
                p++;
                value[o++] = *p == 'n' ? '\n' : *p;
            } else {
                value[o++] = *p;
            }
        }
        value[o] = '\0';
        put(bufs[i], VALUE_SIZE, value);
    }
    fclose(f);
    return NT_SUCCESS;
}

static void record_path(char *out, size_t size, const char *folder, int key1, int key2, const uint16_t *key)
{
    char name[2100];
    char *k = key != NULL ? utf8(key) : NULL;
    snprintf(name, sizeof name, "%d_%d%s%s", key1, key2, k != NULL ? "_" : "", k != NULL ? k : "");
    free(k);
    store_path(out, size, folder, name);
}

void NtWebClientCom_Initialize(const uint16_t *rootkey)
{
    char path[4096];
    (void)rootkey;
    snprintf(path, sizeof path, "%s/", store_dir());
    make_dirs(path);
}

void NtWebClientCom_Finalize(void)
{
}

int GetLogLevel(const uint16_t *moduleName)
{
    char path[4096], text[32];
    char *m = utf8(moduleName);
    store_path(path, sizeof path, "LogLevel", m);
    free(m);
    return read_text(path, text, sizeof text) == NT_SUCCESS ? atoi(text) : 1;
}

int GetSzEntry(int id, const uint16_t *subkey, const uint16_t *key, char *value)
{
    char path[4096], text[VALUE_SIZE];
    entry_path(path, sizeof path, id, subkey, key);
    if (read_text(path, text, sizeof text) != NT_SUCCESS) {
        return NT_FAILED;
    }
    put(value, VALUE_SIZE, text);
    return NT_SUCCESS;
}

int SetSzEntry(int id, const uint16_t *subkey, const uint16_t *key, const uint16_t *value)
{
    char path[4096];
    char *v = utf8(value);
    int ret;
    entry_path(path, sizeof path, id, subkey, key);
    ret = write_text(path, v);
    free(v);
    return ret;
}

int GetDWordEntry(int id, const uint16_t *subkey, const uint16_t *key, uint32_t *value)
{
    char path[4096], text[32], *end;
    unsigned long number;
    entry_path(path, sizeof path, id, subkey, key);
    if (read_text(path, text, sizeof text) != NT_SUCCESS) {
        return NT_FAILED;
    }
    number = strtoul(text, &end, 10);
    if (end == text || *end != '\0' || number > 0xFFFFFFFFUL) {
        return NT_FAILED;
    }
    *value = (uint32_t)number;
    return NT_SUCCESS;
}

int SetDWordEntry(int id, const uint16_t *subkey, const uint16_t *key, uint32_t value)
{
    char path[4096], text[32];
    entry_path(path, sizeof path, id, subkey, key);
    snprintf(text, sizeof text, "%u", value);
    return write_text(path, text);
}

int IsExistKey(int id, const uint16_t *subkey)
{
    char path[4096];
    struct stat st;
    entry_path(path, sizeof path, id, subkey, NULL);
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

int IsExistEntry(int id, const uint16_t *subkey, const uint16_t *key)
{
    char path[4096];
    struct stat st;
    entry_path(path, sizeof path, id, subkey, key);
    return stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

int DelKey(int id, const uint16_t *subkey)
{
    char path[4096], file[8192];
    struct dirent *e;
    DIR *d;
    entry_path(path, sizeof path, id, subkey, NULL);
    d = opendir(path);
    if (d == NULL) {
        return NT_FAILED;
    }
    while ((e = readdir(d)) != NULL) {
        if (e->d_name[0] != '.') {
            snprintf(file, sizeof file, "%s/%s", path, e->d_name);
            unlink(file);
        }
    }
    closedir(d);
    return rmdir(path) == 0 ? NT_SUCCESS : NT_FAILED;
}

int DelEntry(int id, const uint16_t *subkey, const uint16_t *key)
{
    char path[4096];
    entry_path(path, sizeof path, id, subkey, key);
    return unlink(path) == 0 ? NT_SUCCESS : NT_FAILED;
}

int SetPrnInfo(int key1, int key2, const uint16_t *key, const uint16_t *proNo, const uint16_t *ripVer,
               const uint16_t *date, const uint16_t *serial, const uint16_t *pcId, const uint16_t *cancel,
               const uint16_t *locale, const uint16_t *formatVer)
{
    char path[4096];
    const uint16_t *fields[] = { proNo, ripVer, date, serial, pcId, cancel, locale, formatVer };
    record_path(path, sizeof path, "PrnInfo", key1, key2, key);
    return write_record(path, 8, fields);
}

int GetPrnInfo(int key1, int key2, const uint16_t *key, char *proNo, char *ripVer, char *date, char *serial,
               char *pcId, char *cancel, char *locale, char *formatVer)
{
    char path[4096];
    char *bufs[] = { proNo, ripVer, date, serial, pcId, cancel, locale, formatVer };
    record_path(path, sizeof path, "PrnInfo", key1, key2, key);
    return read_record(path, 8, bufs);
}

int SetCutInfo(int key1, int key2, const uint16_t *folderRip, const uint16_t *cancel, const uint16_t *formatVer)
{
    char path[4096];
    const uint16_t *fields[] = { cancel, formatVer };
    record_path(path, sizeof path, "CutInfo", key1, key2, folderRip);
    return write_record(path, 2, fields);
}

int GetCutInfo(int key1, int key2, const uint16_t *folderRip, char *cancel, char *formatVer)
{
    char path[4096];
    char *bufs[] = { cancel, formatVer };
    record_path(path, sizeof path, "CutInfo", key1, key2, folderRip);
    return read_record(path, 2, bufs);
}

/* The Win and EllerenEnv records share one field list. */
static int set_env(const char *folder, int key1, int key2, const uint16_t **fields)
{
    char path[4096];
    record_path(path, sizeof path, folder, key1, key2, NULL);
    return write_record(path, MAX_FIELDS, fields);
}

static int get_env(const char *folder, int key1, int key2, char **bufs)
{
    char path[4096];
    record_path(path, sizeof path, folder, key1, key2, NULL);
    return read_record(path, MAX_FIELDS, bufs);
}

static int is_record(const char *folder, int key1, int key2)
{
    char path[4096];
    struct stat st;
    record_path(path, sizeof path, folder, key1, key2, NULL);
    return stat(path, &st) == 0 ? NT_SUCCESS : NT_FAILED;
}

int SetWinInfo(int key1, int key2, const uint16_t *status, const uint16_t *timeLimit, const uint16_t *proNo,
               const uint16_t *ripVer, const uint16_t *date, const uint16_t *serial, const uint16_t *pcId,
               const uint16_t *cancel, const uint16_t *locale, const uint16_t *lastRun, const uint16_t *formatVer)
{
    const uint16_t *fields[] = { status, timeLimit, proNo, ripVer, date, serial, pcId, cancel, locale, lastRun, formatVer };
    return set_env("WinInfo", key1, key2, fields);
}

int GetWinInfo(int key1, int key2, char *status, char *timeLimit, char *proNo, char *ripVer, char *date,
               char *serial, char *pcId, char *cancel, char *locale, char *lastRun, char *formatVer)
{
    char *bufs[] = { status, timeLimit, proNo, ripVer, date, serial, pcId, cancel, locale, lastRun, formatVer };
    return get_env("WinInfo", key1, key2, bufs);
}

int IsWinInfo(int key1, int key2)
{
    return is_record("WinInfo", key1, key2);
}

int SetEllerenEnvInfo(int key1, int key2, const uint16_t *status, const uint16_t *timeLimit, const uint16_t *proNo,
                      const uint16_t *ripVer, const uint16_t *date, const uint16_t *serial, const uint16_t *pcId,
                      const uint16_t *cancel, const uint16_t *locale, const uint16_t *lastRun, const uint16_t *formatVer)
{
    const uint16_t *fields[] = { status, timeLimit, proNo, ripVer, date, serial, pcId, cancel, locale, lastRun, formatVer };
    return set_env("EllerenEnvInfo", key1, key2, fields);
}

int GetEllerenEnvInfo(int key1, int key2, char *status, char *timeLimit, char *proNo, char *ripVer, char *date,
                      char *serial, char *pcId, char *cancel, char *locale, char *lastRun, char *formatVer)
{
    char *bufs[] = { status, timeLimit, proNo, ripVer, date, serial, pcId, cancel, locale, lastRun, formatVer };
    return get_env("EllerenEnvInfo", key1, key2, bufs);
}

int IsEllerenEnvInfo(int key1, int key2)
{
    return is_record("EllerenEnvInfo", key1, key2);
}

/* 64-bit FNV-1a, continued from h. */
static uint64_t fnv(uint64_t h, const char *text)
{
    for (const unsigned char *p = (const unsigned char *)text; *p != '\0'; p++) {
        h = (h ^ *p) * 1099511628211ULL;
    }
    return h;
}

/* Writes len hex digits derived from seed and the inputs. */
static void derive(char *out, int len, const char *seed, const char *inputs)
{
    static const char *hex = "0123456789abcdef";
    char round[16];
    uint64_t h = 0;
    for (int i = 0; i < len; i++) {
        if (i % 16 == 0) {
            snprintf(round, sizeof round, "%d", i / 16);
            h = fnv(fnv(fnv(14695981039346656037ULL, seed), inputs), round);
        }
        out[i] = hex[(h >> ((i % 16) * 4)) & 15];
    }
    out[len] = '\0';
}

/* Key and IV computed from all the inputs: the same inputs always give the same pair. */
int GetCodeInfo(int key1, int key2, int flg, const uint16_t *codeKeyIn, const uint16_t *codeIVIn,
                char *codeKeyOut, char *codeIVOut)
{
    char inputs[64];
    char *k = utf8(codeKeyIn), *v = utf8(codeIVIn);
    snprintf(inputs, sizeof inputs, "%d/%d/%d", key1, key2, flg);
    derive(codeKeyOut, KEY_SIZE - 1, k, inputs);
    derive(codeIVOut, IV_SIZE - 1, v, inputs);
    free(k);
    free(v);
    return NT_SUCCESS;
}

/* Licence: the stand-in never accepts a serial key. */
int CheckSerialkey(const uint16_t *serialKey, int *result)
{
    (void)serialKey;
    *result = 0;
    return NT_FAILED;
}

/* Licence: the stand-in never hands out the argument key. */
int GetRlArgKey(char *outputval)
{
    put(outputval, 1, "");
    return NT_FAILED;
}
