/*
 * Stand-in for Coredll.dll, the Windows CE system library: CreateEvent and CloseHandle for
 * AppExecutionManager's one-instance check. Mono finds it as libCoredll.so beside the program and,
 * for SetLastError = true, reads errno as the last error. The C# side passes the name as a UTF-8
 * char*.
 *
 * A named event is held by an exclusive flock on /tmp/<name>.lock. The first holder gets last
 * error 0; any other caller, in this process or another, gets 183 (ERROR_ALREADY_EXISTS) and a
 * handle that holds nothing. The name is free again when its holder closes the handle or exits.
 */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <sys/file.h>
#include <unistd.h>

#define ERROR_ALREADY_EXISTS 183

/* Returns fd + 1 as the handle, so that no handle is NULL. */
void *CreateEvent(void *attributes, int manualReset, int initialState, const char *name)
{
    char path[4096];
    char *p;
    int fd;

    snprintf(path, sizeof(path), "/tmp/%s.lock", name);
    for (p = path + 5; *p; p++)
        if (*p == '/')
            *p = '_';

    fd = open(path, O_RDONLY | O_CREAT | O_CLOEXEC, 0666);
    if (fd < 0)
        return NULL;

    /* flock locks belong to the open file, so a second open in this process is refused too. */
    if (flock(fd, LOCK_EX | LOCK_NB) == 0)
        errno = 0;
    else
        errno = ERROR_ALREADY_EXISTS;
    return (void *)(intptr_t)(fd + 1);
}

int CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle - 1) == 0;
}
