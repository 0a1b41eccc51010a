/*
 * Stand-in for the Windows loader, Kernel32.dll, which this machine lacks: the two calls that
 * DynDllImport makes. Built with cc into an ELF shared object named Kernel32.dll and placed beside
 * the assemblies, where .NET finds it under the name its DllImport gives.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/*
 * As on Windows, the application folder (the one that holds this file) comes first, and a file
 * name matches without regard to case, so "WiGigSDK.dll" and "WiGigSdk.dll" load one and the same
 * file. Else the name goes to dlopen as it is. NULL on failure.
 */
void *LoadLibrary(const char *name)
{
    Dl_info self;
    const char *slash;
    char folder[PATH_MAX] = ".";
    char path[PATH_MAX];
    void *module = NULL;
    DIR *entries;
    struct dirent *entry;

    if (dladdr((void *)LoadLibrary, &self) && self.dli_fname && (slash = strrchr(self.dli_fname, '/')))
        snprintf(folder, sizeof folder, "%.*s", (int)(slash - self.dli_fname), self.dli_fname);

    if ((entries = opendir(folder)) != NULL)
    {
        while (!module && (entry = readdir(entries)) != NULL)
        {
            if (strcasecmp(entry->d_name, name) == 0)
            {
                snprintf(path, sizeof path, "%s/%s", folder, entry->d_name);
                module = dlopen(path, RTLD_NOW);
            }
        }
        closedir(entries);
    }
    return module ? module : dlopen(name, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
    return dlsym(module, name);
}
