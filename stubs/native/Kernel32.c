/* Stand-in for the two KERNEL32 functions that the module calls, built as libKERNEL32.dll.so: a pointer is
   encoded by XOR with a value chosen once a process. */
#include <stdint.h>
#include <time.h>
#include <unistd.h>

static uintptr_t cookie;

__attribute__((constructor)) static void choose_cookie(void)
{
	cookie = ((uintptr_t)time(NULL) * 2654435761u) ^ ((uintptr_t)getpid() << 16) ^ (uintptr_t)&cookie;
	cookie |= 1;
}

void *EncodePointer(void *p) { return (void *)((uintptr_t)p ^ cookie); }
void *DecodePointer(void *p) { return (void *)((uintptr_t)p ^ cookie); }
