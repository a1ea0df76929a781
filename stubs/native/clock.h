/* The monotonic clock in seconds, shared by the device stand-ins that produce samples at a rate. */
#ifndef STUB_CLOCK_H
#define STUB_CLOCK_H
#include <time.h>

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec * 1e-9;
}

#endif
