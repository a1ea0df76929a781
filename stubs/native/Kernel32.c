/* Stand-in for the Windows Kernel32 calls the drivers make (record to file, RtlMoveMemory, which is what
   CopyMemory calls), done with POSIX write/close and memmove so that recorded files really land on disk.
   The drivers wrap the handle of CreateFile in a FileStream; under Mono a FileStream only takes
   handles of the runtime's own file layer, so CreateFile opens the file through it (System.IO.MonoIO.Open,
   reached with Mono's embedding API) and the handle is the file descriptor. As on Windows, WriteFile on a
   handle opened with FILE_FLAG_NO_BUFFERING refuses a size or buffer address that is not a multiple of 512.
   Mono maps kernel32 to itself by default: <Assembly>.dll.config (stubs/native/Kernel32.dll.config)
   points the calling assembly at this library. */
#include <dlfcn.h>
#include <fcntl.h>
#include <stdint.h>
#include <string.h>
#include <unistd.h>

/* access: FileAccess (1 read, 2 write, 3 both) or GENERIC_READ/GENERIC_WRITE;
   mode: FileMode/creation disposition (1 new, 2 create/truncate, 3 open, 4 open or create, 5 truncate, 6 append) */
typedef void *(*ptr_fn)();
static char unbuffered[4096];

intptr_t CreateFile(const char *name, uint32_t access, uint32_t share, void *security, uint32_t mode, int flags, void *tmpl)
{
    ptr_fn domain = (ptr_fn)dlsym(RTLD_DEFAULT, "mono_domain_get"), corlib = (ptr_fn)dlsym(RTLD_DEFAULT, "mono_get_corlib"),
           klass = (ptr_fn)dlsym(RTLD_DEFAULT, "mono_class_from_name"), method = (ptr_fn)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name"),
           string_new = (ptr_fn)dlsym(RTLD_DEFAULT, "mono_string_new"), chars = (ptr_fn)dlsym(RTLD_DEFAULT, "mono_string_chars"),
           invoke = (ptr_fn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke"), unbox = (ptr_fn)dlsym(RTLD_DEFAULT, "mono_object_unbox");
    if (!invoke)
        return -1;
    /* access: FileAccess (1 read, 2 write, 3 both) or GENERIC_READ/GENERIC_WRITE; mode: FileMode = creation disposition */
    int32_t fileAccess = ((access & 1) || (access & 0x80000000u) ? 1 : 0) | ((access & 2) || (access & 0x40000000u) ? 2 : 0);
    int32_t fileMode = mode, fileShare = share, options = 0, error = 0;
    void *path = chars(string_new(domain(), name));
    void *args[] = { path, &fileMode, &fileAccess, &fileShare, &options, &error };
    void *open = method(klass(corlib(), "System.IO", "MonoIO"), "Open", 6);
    intptr_t handle = *(intptr_t *)unbox(invoke(open, NULL, args, NULL));
    if (error == 0 && handle >= 0 && handle < 4096)
        unbuffered[handle] = (flags & 0x20000000) != 0;
    return error == 0 ? handle : (intptr_t)-1;
}

int WriteFile(intptr_t file, const void *buffer, uint32_t count, uint32_t *written, void *overlapped)
{
    int refused = file >= 0 && file < 4096 && unbuffered[file] && ((count | (uintptr_t)buffer) & 511);
    ssize_t n = refused ? -1 : write((int)file, buffer, count);
    if (written)
        *written = n < 0 ? 0 : (uint32_t)n;
    return n == (ssize_t)count;
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}

void RtlMoveMemory(void *dest, const void *src, uint32_t count)
{
    memmove(dest, src, count);
}
