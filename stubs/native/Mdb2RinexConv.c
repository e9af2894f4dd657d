/* Stand-in for the RINEX converter's COM library Mdb2RinexConv.dll (libMdb2RinexConv.so for
 * Mono). There is no COM registry here: DllRegisterServer records the converter's registration
 * as a line naming it and this library's path in the stand-in's registry file,
 * $XDG_DATA_HOME/Mdb2RinexConv/registry (or ~/.local/share/...), and returns S_OK, or
 * E_ACCESSDENIED when the file cannot be written. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define S_OK 0
#define E_ACCESSDENIED ((int)0x80070005)

int DllRegisterServer(void)
{
    char folder[4096], file[4200];
    const char *data = getenv("XDG_DATA_HOME");
    const char *home = getenv("HOME");
    Dl_info info;
    FILE *registry;

    if (data != NULL && data[0] != '\0')
        snprintf(folder, sizeof folder, "%s/Mdb2RinexConv", data);
    else if (home != NULL)
        snprintf(folder, sizeof folder, "%s/.local/share/Mdb2RinexConv", home);
    else
        return E_ACCESSDENIED;
    snprintf(file, sizeof file, "%s/registry", folder);

    mkdir(folder, 0755);
    registry = fopen(file, "a");
    if (registry == NULL)
        return E_ACCESSDENIED;
    if (dladdr((void *)DllRegisterServer, &info) == 0 || info.dli_fname == NULL)
        info.dli_fname = "libMdb2RinexConv.so";
    fprintf(registry, "Mdb2RinexConv %s\n", info.dli_fname);
    if (fclose(registry) != 0)
        return E_ACCESSDENIED;
    return S_OK;
}
