/*
 * Stand-in for the Windows window manager's user32 library, which the suite calls through P/Invoke
 * (SuiteCommonLibrary.NativeMethods) and which Mono on Linux does not have. Only the called entry
 * points: RegisterWindowMessage gives every process the same message id for the same name (ids
 * 0xC000-0xFFFF, as Windows gives registered messages, names compared without case); PostMessage
 * reaches no window here (Mono's windows are not Windows windows) and says so by returning FALSE.
 * Built by TitanSuite.csproj into libuser32.so beside the program.
 */
#include <ctype.h>
#include <stdint.h>

/* Mono passes strings as UTF-8 (the imports use the default ANSI marshalling). */
int RegisterWindowMessage(const char *name)
{
    uint32_t hash = 2166136261u;
    if (name == 0 || *name == 0)
    {
        return 0;
    }
    for (; *name; name++)
    {
        hash = (hash ^ (unsigned char)tolower((unsigned char)*name)) * 16777619u;
    }
    return 0xC000 + (int)(hash % 0x4000);
}

int PostMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}
