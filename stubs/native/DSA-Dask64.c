/* Stand-in for the DSA-series dynamic signal card library DSA-Dask64.dll (card register, speed, channel,
   trigger and multi-card sync setup, DMA buffers, finite and double-buffered acquisition, raw-to-volt
   scaling). One card, number 0, answers a register. Acquisition fills the caller's registered buffers with
   signed 24-bit samples (in 32-bit words) computed from the sample index and the channel (see wave), for the
   enabled channels in ascending order; a finite run is done, and a double-buffer half ready, once its
   samples' time has passed at the configured rate; a retriggered run completes a shot of its samples each
   such time, the first shot and one a retrigger (count 0: no end). Every call succeeds; the sync status
   reports the cards ready. */
#include <math.h>
#include <stdint.h>
#include <time.h>

static struct
{
    void *buf[2];
    uint32_t size[2];        /* samples (all channels) each registered buffer holds */
    int nbuf, dbf, next_buf, enabled[8];
    int nch, ch[8];
    double rate;
    uint32_t read_count;     /* samples (all channels) of the run, of one half or of one retriggered shot */
    uint64_t index;          /* next sample index per channel */
    uint64_t halves;         /* double-buffer halves or retriggered shots handed out */
    uint16_t retrig;
    double t0;
} ai = { .rate = 1 };

#include "clock.h"

/* 1/4 full scale sine of period 100 samples, offset by channel * 1/32 full scale */
static int32_t wave(uint64_t n, int channel)
{
    return (int32_t)lround((0.25 * sin(2 * M_PI * (double)(n % 100) / 100.0) + channel / 32.0) * 8388608.0);
}

/* samples per channel produced since the start at the configured rate */
static double scans(void)
{
    return (now() - ai.t0) * ai.rate;
}

static void fill(void *buf, uint32_t count)
{
    int32_t *p = buf;
    uint32_t scans = ai.nch ? count / ai.nch : 0;
    for (uint32_t i = 0; i < scans; i++)
        for (int k = 0; k < ai.nch; k++)
            *p++ = wave(ai.index + i, ai.ch[k]);
    ai.index += scans;
}

short DSA_Register_Card(uint16_t cardType, uint16_t cardNum) { return cardNum == 0 ? 1 : -1; }
short DSA_Register_Card_ByID(uint16_t cardType, uint16_t cardNum) { return cardNum == 0 ? 1 : -1; }
short DSA_Release_Card(uint16_t card) { return 0; }
short DSA_TRG_Config(uint16_t card, uint16_t func, uint16_t mode, uint16_t retrigCount, uint32_t delay)
{
    ai.retrig = retrigCount;
    return 0;
}
short DSA_TRG_ConfigAnalogTrigger(uint16_t card, uint16_t channel, uint16_t condition, double level) { return 0; }
short DSA_TRG_SoftTriggerGen(uint16_t card) { return 0; }
short DSA_TRG_SourceConn(uint16_t card, uint16_t terminal) { return 0; }
short DSA_TRG_SourceClear(uint16_t card) { return 0; }
short DSA_SYN_ConfigMultiCard(uint16_t card, uint16_t topology, uint16_t pulseTerminal) { return 0; }
short DSA_SYN_SyncStart(uint16_t card) { return 0; }

short DSA_SYN_CheckMultiCardStatus(uint16_t card, uint16_t *status)
{
    *status = 0x04;
    return 0;
}

short DSA_ConfigSpeedRate(uint16_t card, uint16_t func, uint16_t clockSource, double rate, double *actual)
{
    ai.rate = rate > 0 ? rate : 1;
    *actual = rate;
    return 0;
}

short DSA_AI_9529_ConfigChannel(uint16_t card, uint16_t channel, int enable, uint16_t range, uint16_t config)
{
    if (channel < 8)
        ai.enabled[channel] = enable;
    return 0;
}

short DSA_AI_AsyncDblBufferMode(uint16_t card, int enable)
{
    ai.dbf = enable;
    ai.nbuf = 0;
    return 0;
}

short DSA_AI_ContBufferSetup(uint16_t card, void *buf, uint32_t count, uint16_t *bufId)
{
    ai.nbuf %= 2;
    ai.buf[ai.nbuf] = buf;
    ai.size[ai.nbuf] = count;
    *bufId = (uint16_t)ai.nbuf++;
    return 0;
}

short DSA_AI_ContReadChannel(uint16_t card, uint16_t numChans, uint16_t func, const uint16_t *bufIds, uint32_t readCount,
                             uint16_t option, uint16_t syncMode)
{
    ai.nch = 0;
    for (int c = 0; c < 8; c++)
        if (ai.enabled[c])
            ai.ch[ai.nch++] = c;
    ai.read_count = readCount;
    ai.index = ai.halves = 0;
    ai.next_buf = 0;
    ai.t0 = now();
    return 0;
}

/* finite run: done once its samples' time has passed; the whole run then lands in the first buffer */
short DSA_AI_AsyncCheck(uint16_t card, int *complete, uint32_t *accessCnt)
{
    uint32_t count = ai.read_count < ai.size[0] ? ai.read_count : ai.size[0];
    *complete = scans() >= count / (ai.nch ? ai.nch : 1);
    *accessCnt = *complete ? count : 0;
    if (*complete)
        fill(ai.buf[0], count);
    return 0;
}

short DSA_AI_AsyncDblBufferHalfReady(uint16_t card, int *halfReady, int *stopped)
{
    int b = ai.next_buf;
    *halfReady = *stopped = 0;
    if ((now() - ai.t0) * ai.rate < (double)(ai.halves + 1) * (ai.size[b] / (ai.nch ? ai.nch : 1)))
        return 0;
    fill(ai.buf[b], ai.size[b]);
    ai.halves++;
    ai.next_buf = (b + 1) % (ai.nbuf ? ai.nbuf : 1);
    *halfReady = 1;
    return 0;
}

/* retriggered run: a shot completes each time its samples' time passes, the first and one a retrigger, and then
   the run stops. With one buffer the shots fill it one after another (no more than it holds) and idx counts the
   shots completed; with two (double-buffer mode) each call hands out the next completed shot in the next
   buffer, alternating, and idx tells which */
short DSA_AI_AsyncReTrigNextReady(uint16_t card, int *ready, int *stop, uint16_t *idx)
{
    int b = ai.next_buf;
    uint64_t shots = (uint64_t)(scans() / (ai.read_count / (ai.nch ? ai.nch : 1)));
    uint64_t most = ai.nbuf > 1 ? ai.halves + 1 : ai.size[0] / ai.read_count;
    if (ai.retrig && most > ai.retrig + 1u)
        most = ai.retrig + 1u;
    shots = shots < most ? shots : most;
    *ready = shots > ai.halves;
    *idx = (uint16_t)(ai.nbuf > 1 ? b : shots);
    for (; ai.halves < shots; ai.halves++)
        fill(ai.nbuf > 1 ? ai.buf[b] : (int32_t *)ai.buf[0] + ai.halves * ai.read_count, ai.read_count);
    ai.next_buf = (b + *ready) % (ai.nbuf ? ai.nbuf : 1);
    *stop = ai.retrig && ai.halves > ai.retrig;
    return 0;
}

short DSA_AI_AsyncClear(uint16_t card, uint32_t *accessCnt)
{
    *accessCnt = 0;
    return 0;
}

/* the caller's range codes: 1 for +-10 V, 10 for +-1 V, so full scale is 10 V / code */
short DSA_AI_ContVScale(uint16_t card, uint16_t range, const int32_t *raw, double *volts, int count)
{
    for (int i = 0; i < count; i++)
        volts[i] = raw[i] / 8388608.0 * (10.0 / (range ? range : 1));
    return 0;
}
