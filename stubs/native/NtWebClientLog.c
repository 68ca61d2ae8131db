/* STAND-IN for the product's native NtWebClientLog.dll (declared in NtLogDllCtrl), built as
 * libNtWebClientLog.so. NtWebClientLog_Initialize opens (appends to) NtWebClient.log in the
 * store folder $NTWEBCLIENT_STORE (default /tmp/ntwebclient); each message call then appends one
 * line: time, LOG and the level or ERR and the ids, the method name, the message.
 * NtWebClientLog_Finalize closes the file. Calls made while no file is open are dropped. */
#include <time.h>
#include "store.h"

static FILE *log_file;

int NtWebClientLog_Initialize(const uint16_t *rootkey)
{
    char path[4096];
    (void)rootkey;
    if (log_file == NULL) {
        snprintf(path, sizeof path, "%s/NtWebClient.log", store_dir());
        make_dirs(path);
        log_file = fopen(path, "a");
    }
    return log_file != NULL;
}

void NtWebClientLog_Finalize(void)
{
    if (log_file != NULL) {
        fclose(log_file);
        log_file = NULL;
    }
}

static void write_line(const char *kind, const uint16_t *fileName, const uint16_t *msg)
{
    char stamp[32];
    time_t now = time(NULL);
    char *method, *text;
    if (log_file == NULL) {
        return;
    }
    method = utf8(fileName);
    text = utf8(msg);
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(log_file, "%s %s %s %s\n", stamp, kind, method, text);
    fflush(log_file);
    free(method);
    free(text);
}

void WebClientMsgLogW(int logLvl, const uint16_t *msg, const uint16_t *fileName, int lineNumber, void *rootObj)
{
    char kind[32];
    (void)lineNumber;
    (void)rootObj;
    snprintf(kind, sizeof kind, "LOG %d", logLvl);
    write_line(kind, fileName, msg);
}

void WebClientMsgErrW(int errMsgId, int errDetailCode, const uint16_t *msg, const uint16_t *fileName,
                      int lineNumber, void *rootObj)
{
    char kind[48];
    (void)lineNumber;
    (void)rootObj;
    snprintf(kind, sizeof kind, "ERR %d %d", errMsgId, errDetailCode);
    write_line(kind, fileName, msg);
}
