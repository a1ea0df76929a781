/* Stand-in for the PXI-62022 driver library PXI62022Core.dll (017_JYPXI62022/src/PXI62022Import.cs):
   one card, number 0. AI fills the caller's registered buffers with signed 16-bit samples computed
   from the sample index and the channel (see wave); a finite run is done, a retriggered record in, and
   a double-buffer half ready, once its samples' time has passed at the scan interval (80 MHz ticks);
   a single read takes sample 0 of the run configured last. The four DIO lines read back what was last
   written to them. A counter in mode 1 counts 1000 edges per read from its initial value, in a measure
   mode (2, 3) it reads a period of 80000 ticks; the status reports the output done. Every call succeeds,
   except that the AI polls return the error a test set with stub_fail_polls, and stub_late_stop holds a
   retriggered run's stop back to a poll that brings no new record (neither is a driver call). */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

#define CARD_ID 1
#define TIMEBASE_HZ 80e6

static struct
{
    int16_t *buf[2];
    int nbuf;
    uint16_t nch, ch[16];
    uint32_t read_count, scan_ticks, retrig_count;
    uint64_t index, halves, next_buf;
    double t0;
} ai;
static short poll_error;
static int late_stop;
static uint16_t lines;
static uint16_t ctr_mode[2];
static uint32_t ctr_count[2];

#include "clock.h"

/* 1/4 full scale sine of period 100 samples, offset by channel * 1/32 full scale */
static int16_t wave(uint64_t n, int channel)
{
    return (int16_t)lround(8192.0 * sin(2 * M_PI * (double)(n % 100) / 100.0) + 1024.0 * channel);
}

/* scans produced since the start at the scan interval */
static double scans_done(void)
{
    return (now() - ai.t0) * TIMEBASE_HZ / ai.scan_ticks;
}

static void fill(int16_t *p, uint32_t scans)
{
    for (uint32_t i = 0; i < scans; i++)
        for (int k = 0; k < ai.nch; k++)
            *p++ = wave(ai.index + i, ai.ch[k]);
    ai.index += scans;
}

void stub_fail_polls(short code) { poll_error = code; }
void stub_late_stop(int on) { late_stop = on; }

short D2K_Register_Card(uint16_t type, uint16_t num) { return num == 0 ? CARD_ID : -1; }
short D2K_Release_Card(uint16_t card) { return 0; }
short D2K_AI_CH_Config(uint16_t card, short channel, uint16_t range) { return 0; }
short D2K_AI_AsyncDblBufferMode(uint16_t card, int enable) { return 0; }
short D2K_AO_AsyncClear(uint16_t card, uint32_t *accessCnt, uint16_t mode) { *accessCnt = 0; return 0; }
short D2K_SoftTrigGen(uint16_t card, uint8_t op) { return 0; }
short D2K_Route_Signal(uint16_t card, uint16_t signal, uint16_t polarity, uint16_t route, uint16_t dir) { return 0; }
short D2K_Signal_DisConn(uint16_t card, uint16_t signal, uint16_t polarity, uint16_t route) { return 0; }
short D2K_SSI_SourceClear(uint16_t card) { return 0; }

short D2K_AI_ConfigEx(uint16_t card, uint16_t clkSrc, uint32_t trigCtrl, uint32_t dlyScans, uint32_t mCnt, uint32_t reTrgCnt, int autoReset)
{
    ai.index = 0;
    ai.retrig_count = reTrgCnt;
    return 0;
}

short D2K_AI_ContBufferSetup(uint16_t card, void *buffer, uint32_t count, uint16_t *bufId)
{
    ai.nbuf %= 2;
    ai.buf[ai.nbuf] = buffer;
    *bufId = (uint16_t)ai.nbuf++;
    return 0;
}

short D2K_AI_ContBufferReset(uint16_t card)
{
    ai.nbuf = 0;
    return 0;
}

short D2K_AI_ContReadMultiChannels(uint16_t card, uint16_t numChans, const uint16_t *chans, uint16_t bufId, uint32_t readCount,
                                   uint32_t scanIntrv, uint32_t sampIntrv, uint16_t syncMode)
{
    ai.nch = numChans > 16 ? 16 : numChans;
    memcpy(ai.ch, chans, ai.nch * sizeof(uint16_t));
    ai.read_count = readCount;
    ai.scan_ticks = scanIntrv ? scanIntrv : 1;
    ai.index = ai.halves = 0;
    ai.next_buf = bufId;
    ai.t0 = now();
    return 0;
}

/* finite run: done once its scans' time has passed; the whole run then lands in the first buffer */
short D2K_AI_AsyncCheck(uint16_t card, uint8_t *stopped, uint32_t *accessCnt)
{
    if (poll_error)
        return poll_error;
    *stopped = scans_done() >= ai.read_count;
    *accessCnt = *stopped ? ai.read_count * ai.nch : 0;
    if (*stopped)
        fill(ai.buf[0], ai.read_count);
    return 0;
}

short D2K_AI_AsyncDblBufferHalfReady(uint16_t card, uint8_t *halfReady, uint8_t *stopFlag)
{
    if (poll_error)
        return poll_error;
    *halfReady = *stopFlag = 0;
    if ((now() - ai.t0) * TIMEBASE_HZ / ai.scan_ticks < (double)(ai.halves + 1) * ai.read_count)
        return 0;
    fill(ai.buf[ai.next_buf], ai.read_count);
    ai.next_buf = (ai.next_buf + 1) % (ai.nbuf ? ai.nbuf : 1);
    ai.halves++;
    *halfReady = 1;
    return 0;
}

/* retriggered run: with two buffers (endless retrigger) each call hands over the next buffer once its
   time has passed; with one buffer the records, read count / retrigger count scans each, land one after
   the other as their time passes, each call reports how many are in, and the run stops with the last
   (with stub_late_stop, on the next call after it, as a card whose last record was already collected) */
short D2K_AI_AsyncReTrigNextReadyEx(uint16_t card, uint8_t *ready, uint8_t *stopFlag, uint32_t *rdyTrigCnt)
{
    if (poll_error)
        return poll_error;
    int two = ai.nbuf == 2;
    uint32_t rec = two || !ai.retrig_count ? ai.read_count : ai.read_count / ai.retrig_count;
    uint32_t done = two ? 0 : (uint32_t)fmin(scans_done() / rec, ai.retrig_count);
    *ready = *stopFlag = 0;
    *rdyTrigCnt = 0;
    if (two ? scans_done() < (double)(ai.halves + 1) * ai.read_count : done == 0)
        return 0;
    ai.halves++;
    uint32_t fresh = two ? ai.read_count : done * rec - (uint32_t)ai.index;
    fill(two ? ai.buf[ai.next_buf] : ai.buf[0] + ai.index * ai.nch, fresh);
    *rdyTrigCnt = two ? (uint32_t)ai.next_buf : done;
    ai.next_buf = two ? (ai.next_buf + 1) % 2 : 0;
    *ready = 1;
    *stopFlag = !two && done == ai.retrig_count && !(late_stop && fresh);
    return 0;
}

short D2K_AI_AsyncClear(uint16_t card, uint32_t *startPos, uint32_t *accessCnt)
{
    *startPos = *accessCnt = 0;
    return 0;
}

short D2K_AI_SimuReadChannel(uint16_t card, uint16_t numChans, const uint16_t *chans, uint16_t *buffer)
{
    for (int k = 0; k < numChans; k++)
        buffer[k] = (uint16_t)wave(ai.index, chans[k]);
    return 0;
}

short D2K_AI_VoltScale(uint16_t card, uint16_t range, short reading, double *voltage)
{
    *voltage = reading / 32768.0 * (range == 1 ? 10.0 : 2.5);
    return 0;
}

short D2K_DIO_LineConfig(uint16_t card, uint16_t port, uint32_t line, uint16_t inOut) { return 0; }

short D2K_DI_ReadLine(uint16_t card, uint16_t port, uint16_t line, uint16_t *state)
{
    *state = (lines >> line) & 1;
    return 0;
}

short D2K_DO_WriteLine(uint16_t card, uint16_t port, uint16_t line, uint16_t state)
{
    lines = state ? lines | (1u << line) : lines & ~(1u << line);
    return 0;
}

short D2K_GCTR_SetupEx(uint16_t card, uint16_t ctr, uint16_t mode, uint8_t src, uint8_t pol, uint32_t reg1, uint32_t reg2)
{
    ctr_mode[ctr & 1] = mode;
    ctr_count[ctr & 1] = reg1;
    return 0;
}

short D2K_GCTR_Control(uint16_t card, uint16_t ctr, uint16_t param, uint16_t value) { return 0; }

short D2K_GCTR_Read(uint16_t card, uint16_t ctr, uint32_t *value)
{
    int c = ctr & 1;
    *value = (ctr_mode[c] == 2 || ctr_mode[c] == 3) ? 80000 : (ctr_count[c] += 1000);
    return 0;
}

short D2K_GCTR_Reset(uint16_t card, uint16_t ctr)
{
    ctr_count[ctr & 1] = 0;
    return 0;
}

short D2K_GCTR_Status(uint16_t card, uint16_t ctr, uint16_t *status)
{
    *status = 0x08;
    return 0;
}
