/* Stand-in for Windows' wintrust.dll, which can't be had here: WinVerifyTrust with the same
 * arguments, reading the file path from the WINTRUST_DATA and WINTRUST_FILE_INFO the library
 * passes (UTF-8 under Mono) and checking its Authenticode signature with osslsigncode.
 * The environment variable WINTRUST_CAFILE names the trusted CA certificates, when set.
 * Returns 0 when the signature verifies, else TRUST_E_NOSIGNATURE. */
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <sys/wait.h>
#include <unistd.h>

#define TRUST_E_NOSIGNATURE 0x800B0100

typedef struct {
    uint32_t cbStruct;
    const char *pcwszFilePath;
    void *hFile;
    void *pgKnownSubject;
} WINTRUST_FILE_INFO;

typedef struct {
    uint32_t cbStruct;
    void *pPolicyCallbackData;
    void *pSIPClientData;
    uint32_t dwUIChoice;
    uint32_t fdwRevocationChecks;
    uint32_t dwUnionChoice;
    WINTRUST_FILE_INFO *pFile;
    uint32_t dwStateAction;
    void *hWVTStateData;
    void *pwszURLReference;
    uint32_t dwProvFlags;
    uint32_t dwUIContext;
} WINTRUST_DATA;

int32_t WinVerifyTrust(void *hwnd, void *pgActionID, WINTRUST_DATA *pWVTData)
{
    const char *ca_file = getenv("WINTRUST_CAFILE");
    const char *args[] = {"osslsigncode", "verify", "-in", pWVTData->pFile->pcwszFilePath,
                          ca_file ? "-CAfile" : NULL, ca_file, NULL};
    int status;
    pid_t pid = fork();
    if (pid == 0) {
        /* Its report goes nowhere, as a DLL prints none; its errors still show. */
        dup2(open("/dev/null", O_WRONLY), STDOUT_FILENO);
        execvp(args[0], (char *const *)args);
        _exit(127);
    }
    if (pid < 0 || waitpid(pid, &status, 0) < 0)
        return (int32_t)TRUST_E_NOSIGNATURE;
    return WIFEXITED(status) && WEXITSTATUS(status) == 0 ? 0 : (int32_t)TRUST_E_NOSIGNATURE;
}
