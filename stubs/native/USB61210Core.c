/* Stand-in for the USB-61210 driver library USB61210Core.dll (023_JYUSB61210/src/USB61210Import.cs):
   one module, number 0. AI fills the caller's buffer with signed 16-bit samples computed from the
   sample index and the channel (see wave); a finite or retriggered run is done, and a double-buffer
   half ready, once its samples' time has passed at the sample rate; a single read takes sample 0
   of the configured run. Range code 1 scales +-10 V, 23 scales +-2 V. DI line n reads back what was
   last written to DO line n. Every call succeeds. */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

#define CARD_ID 1
static struct
{
    int16_t *buf;
    uint16_t nch, ch[4];
    uint32_t read_count;     /* values (all channels) of the whole buffer */
    double rate, t0;
    uint64_t index, halves;
} ai;
static uint16_t lines;

#include "clock.h"

/* 1/4 full scale sine of period 100 samples, offset by channel * 1/32 full scale */
static int16_t wave(uint64_t n, int channel)
{
    return (int16_t)lround(8192.0 * sin(2 * M_PI * (double)(n % 100) / 100.0) + 1024.0 * channel);
}

/* the whole buffer's samples have been produced at the sample rate since the start */
static int run_done(void)
{
    return (now() - ai.t0) * ai.rate >= (ai.nch ? ai.read_count / ai.nch : 0);
}

static void fill(int16_t *p, uint32_t count)
{
    uint32_t scans = ai.nch ? count / ai.nch : 0;
    for (uint32_t i = 0; i < scans; i++)
        for (int k = 0; k < ai.nch; k++)
            *p++ = wave(ai.index + i, ai.ch[k]);
    ai.index += scans;
}

short UD_Register_Card(uint16_t type, uint16_t num) { return num == 0 ? CARD_ID : -1; }
short UD_AI_Channel_Config(uint16_t card, uint16_t c0, uint16_t c1, uint16_t c2, uint16_t c3)
{
    ai.index = 0;
    return 0;
}
short UD_AI_Trigger_Config(uint16_t card, uint16_t aba, uint16_t evt, uint16_t cfg, uint32_t retrig, uint32_t pre, uint32_t acq, uint32_t cmp) { return 0; }
short UD_AI_AsyncDblBufferMode(uint16_t card, int enable) { return 0; }
short UD_AI_AsyncBufferTransfer(uint16_t card, void *buffer, uint32_t start, uint32_t count) { return 0; }

short UD_AI_ContReadMultiChannels(uint16_t card, uint16_t numChans, const uint16_t *chans, const uint16_t *ranges, void *buffer,
                                  uint32_t readCount, double rate, uint16_t syncMode)
{
    ai.nch = numChans > 4 ? 4 : numChans;
    memcpy(ai.ch, chans, ai.nch * sizeof(uint16_t));
    ai.buf = buffer;
    ai.read_count = readCount;
    ai.rate = rate > 0 ? rate : 1;
    ai.index = ai.halves = 0;
    ai.t0 = now();
    return 0;
}

/* finite run: done once its samples' time has passed; the whole run then lands in the buffer */
short UD_AI_AsyncCheck(uint16_t card, uint8_t *stopped, uint32_t *accessCnt)
{
    *stopped = run_done();
    *accessCnt = *stopped ? ai.read_count : 0;
    if (*stopped)
        fill(ai.buf, ai.read_count);
    return 0;
}

short UD_AI_AsyncDblBufferHalfReady(uint16_t card, uint8_t *halfReady, uint8_t *stopFlag)
{
    uint32_t half_scans = ai.nch ? ai.read_count / 2 / ai.nch : 0;
    *stopFlag = 0;
    *halfReady = (now() - ai.t0) * ai.rate >= (double)(ai.halves + 1) * half_scans;
    return 0;
}

short UD_AI_AsyncDblBufferTransfer(uint16_t card, void *buffer)
{
    fill(buffer, ai.read_count / 2);
    ai.halves++;
    return 0;
}

/* retriggered run: once the buffer's time has passed every record is in, the task stops */
short UD_AI_AsyncReTrigNextReady(uint16_t card, uint8_t *ready, uint8_t *stopFlag, uint32_t *readyCount)
{
    *ready = *stopFlag = 0;
    *readyCount = 0;
    if (!run_done())
        return 0;
    fill(ai.buf, ai.read_count);
    *ready = *stopFlag = 1;
    *readyCount = ai.read_count;
    return 0;
}

short UD_AI_AsyncClear(uint16_t card, uint32_t *accessCnt)
{
    *accessCnt = 0;
    return 0;
}

short UD_AI_ReadMultiChannels(uint16_t card, uint16_t numChans, const uint16_t *chans, const uint16_t *ranges, uint16_t *buffer)
{
    for (int k = 0; k < numChans; k++)
        buffer[k] = (uint16_t)wave(ai.index, chans[k]);
    return 0;
}

short UD_AI_VoltScale(uint16_t card, uint16_t range, uint16_t reading, double *voltage)
{
    *voltage = (int16_t)reading / 32768.0 * (range == 1 ? 10.0 : 2.0);
    return 0;
}

short UD_DI_ReadLine(uint16_t card, uint16_t port, uint16_t line, uint16_t *state)
{
    *state = (lines >> line) & 1;
    return 0;
}

short UD_DO_WriteLine(uint16_t card, uint16_t port, uint16_t line, uint16_t state)
{
    lines = state ? lines | (1u << line) : lines & ~(1u << line);
    return 0;
}
