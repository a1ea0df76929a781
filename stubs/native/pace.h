/* The samples an AI run has produced at its rate since Start, shared by the device stand-ins that pace their
   reads. A stand-in defines, before including it, where its run keeps its Start time (PACE_T0) and rate
   (PACE_RATE), whether the run is finite (PACE_FINITE) and of how many samples (PACE_SAMPLES), and in which
   modes a read waits for its samples (PACE_WAITS). */
#ifndef STUB_PACE_H
#define STUB_PACE_H
#include <stdint.h>
#include "clock.h"

/* Samples per channel produced since Start at the set rate; a finite run stops at its samples to acquire. */
static uint64_t produced(void)
{
    uint64_t n = (uint64_t)((now() - PACE_T0) * PACE_RATE);
    return PACE_FINITE && n > (uint64_t)PACE_SAMPLES ? (uint64_t)PACE_SAMPLES : n;
}

/* In the modes that wait: waits until sample end - 1 is produced (at most a finite run's last) or the timeout
   (ms, -1 none) has passed. */
static void wait_produced(uint64_t end, int timeout)
{
    double start = now();
    struct timespec ms = { 0, 1000000 };
    if (PACE_FINITE && end > (uint64_t)PACE_SAMPLES)
        end = PACE_SAMPLES;
    while (PACE_WAITS && produced() < end && (timeout < 0 || now() - start < timeout / 1000.0))
        nanosleep(&ms, NULL);
}

#endif
