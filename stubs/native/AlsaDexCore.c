/* Stand-in for the multifunction card library AlsaDexCore.dll (012 AlsaDex): open, identity, AI, AO, DI/DO,
   counter input, PFI filter and signal routing. One board, slot 0, answers an open. AI reads fill the caller's
   buffer, interleaved by scan, with 32-bit samples computed from the sample index and the channel (see wave);
   full scale is 10 V. A run gets its samples at the set rate since Start, a finite one up to its samples to
   acquire (a read of a block, in any mode, waits for them, up to its timeout). A counter reads (initial count) +
   1000 * (channel + 1) counts per read since Start, up or down, and measures 1000 * (channel + 1) Hz (first value) and
   its period (second value). AO and DO writes are kept; a DI read of a port gives back what DO last wrote to it. Every call succeeds. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

static struct
{
    int nch, ch[32], mode;
    double rate, t0;
    uint64_t samples, index;
} ai = { .rate = 1 };

static struct
{
    double *data, point[4];
    uint32_t length;
} ao;

static struct
{
    int init, direction;
    uint32_t samples;
    uint64_t reads;
} ci[4];

static uint8_t dio[6][8];

/* 1/4 full scale sine of period 100 samples, offset by channel * 1/64 full scale */
static int32_t wave(uint64_t n, int channel)
{
    return (int32_t)lround((0.25 * sin(2 * M_PI * (double)(n % 100) / 100.0) + channel / 64.0) * 2147483647.0);
}

static double volts(int32_t raw)
{
    return raw / 2147483647.0 * 10;
}

int AlsaDex_Open(int slot, void **dev)
{
    if (slot != 0)
        return -1;
    *dev = (void *)0xA111;
    return 0;
}

int AlsaDex_OpenByName(const char *name, void **dev) { return AlsaDex_Open(0, dev); }
int AlsaDex_Close(void *dev) { return 0; }
int AlsaDex_SetDeviceStatusLed(void *dev, int enable, uint32_t frequency) { return 0; }
int AlsaDex_SignalRouting(void *dev, int source, int terminal) { return 0; }
int AlsaDex_DisableAICalibration(void *dev, int disable) { return 0; }

int AlsaDex_GetDeviceID(void *dev, int *id)
{
    *id = 0xA111;
    return 0;
}

int AlsaDex_GetDeviceSerialNumber(void *dev, char *serial, int length)
{
    strncpy(serial, "A111000001", length);
    return 0;
}

int AlsaDex_SetPFIFilter(void *dev, int line, int enabled, int minPulseWidth, int *actual)
{
    *actual = minPulseWidth;
    return 0;
}

/* AI */
int AlsaDex_AI_EnableChannel(void *dev, uint32_t count, const uint8_t *channels, const double *low, const double *high,
                             const int *terminal)
{
    ai.nch = count > 32 ? 32 : count;
    for (int i = 0; i < ai.nch; i++)
        ai.ch[i] = channels[i];
    return 0;
}

int AlsaDex_AI_SetSampleClock(void *dev, int source, int terminal, double expectedRate) { return 0; }

int AlsaDex_AI_SetSampleRate(void *dev, double rate, double *actual)
{
    ai.rate = rate;
    *actual = rate;
    return 0;
}

int AlsaDex_AI_SetScanRate(void *dev, double rate, double *actual)
{
    *actual = rate;
    return 0;
}

int AlsaDex_AI_SetMode(void *dev, uint32_t mode)
{
    ai.mode = mode;
    return 0;
}

int AlsaDex_AI_SetSamplesToAcquire(void *dev, uint32_t samples)
{
    ai.samples = samples;
    return 0;
}

int AlsaDex_AI_SetStartTriggerType(void *dev, int type) { return 0; }
int AlsaDex_AI_SetReferenceTriggerType(void *dev, int type) { return 0; }
int AlsaDex_AI_SetDigitalStartTrigger(void *dev, int source, int edge) { return 0; }
int AlsaDex_AI_SetDigitalReferenceTrigger(void *dev, int source, int edge) { return 0; }
int AlsaDex_AI_SetAnalogEdgeStartTrigger(void *dev, uint32_t source, int condition, double threshold) { return 0; }
int AlsaDex_AI_SetAnalogEdgeReferenceTrigger(void *dev, uint32_t source, int condition, double threshold) { return 0; }
int AlsaDex_AI_SetAnalogHysteresisStartTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int AlsaDex_AI_SetAnalogHysteresisReferenceTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int AlsaDex_AI_SetAnalogWindowStartTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int AlsaDex_AI_SetAnalogWindowReferenceTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int AlsaDex_AI_SetPreTriggerSamples(void *dev, uint32_t samples) { return 0; }
int AlsaDex_AI_SetReTriggerCount(void *dev, uint64_t count) { return 0; }
int AlsaDex_AI_SendSoftTrigger(void *dev, int mode) { return 0; }

#define PACE_T0 ai.t0
#define PACE_RATE ai.rate
#define PACE_FINITE (ai.mode == 0)
#define PACE_SAMPLES ai.samples
#define PACE_WAITS 1
#include "pace.h"

int AlsaDex_AI_Start(void *dev)
{
    ai.index = 0;
    ai.t0 = now();
    return 0;
}

int AlsaDex_AI_Stop(void *dev) { return 0; }

/* available: the samples per channel produced since Start and not read */
int AlsaDex_AI_CheckBufferStatus(void *dev, uint64_t *available, uint64_t *transferred, int *overrun)
{
    *available = produced() > ai.index ? produced() - ai.index : 0;
    *transferred = ai.index;
    *overrun = 0;
    return 0;
}

/* length: samples per channel */
int AlsaDex_AI_ReadRawData(void *dev, int32_t *buf, uint32_t length, int timeout, uint32_t *actual)
{
    wait_produced(ai.index + length, timeout);
    for (uint32_t s = 0; s < length; s++)
        for (int i = 0; i < ai.nch; i++)
            buf[s * ai.nch + i] = wave(ai.index + s, ai.ch[i]);
    ai.index += length;
    *actual = length;
    return 0;
}

int AlsaDex_AI_ReadData(void *dev, double *buf, uint32_t length, int timeout, uint32_t *actual)
{
    wait_produced(ai.index + length, timeout);
    for (uint32_t s = 0; s < length; s++)
        for (int i = 0; i < ai.nch; i++)
            buf[s * ai.nch + i] = volts(wave(ai.index + s, ai.ch[i]));
    ai.index += length;
    *actual = length;
    return 0;
}

/* channel -1: every enabled channel; each single read is the next sample */
int AlsaDex_AI_ReadRawSinglePoint(void *dev, uint32_t *buf, int channel)
{
    for (int i = 0; i < (channel < 0 ? ai.nch : 1); i++)
        buf[i] = (uint32_t)wave(ai.index, channel < 0 ? ai.ch[i] : channel);
    ai.index++;
    return 0;
}

int AlsaDex_AI_ReadSinglePoint(void *dev, double *buf, int channel)
{
    for (int i = 0; i < (channel < 0 ? ai.nch : 1); i++)
        buf[i] = volts(wave(ai.index, channel < 0 ? ai.ch[i] : channel));
    ai.index++;
    return 0;
}

/* AO */
int AlsaDex_AO_EnableChannel(void *dev, uint32_t count, const uint8_t *channels, const double *low, const double *high) { return 0; }

int AlsaDex_AO_SetUpdateRate(void *dev, double rate, double *actual)
{
    *actual = rate;
    return 0;
}

int AlsaDex_AO_SetMode(void *dev, uint32_t mode) { return 0; }
int AlsaDex_AO_SetSamplesToUpdate(void *dev, uint32_t samples) { return 0; }
int AlsaDex_AO_SetStartTriggerType(void *dev, int type) { return 0; }
int AlsaDex_AO_SetDigitalStartTrigger(void *dev, int source, int edge) { return 0; }
int AlsaDex_AO_SendSoftTrigger(void *dev) { return 0; }
int AlsaDex_AO_Start(void *dev) { return 0; }
int AlsaDex_AO_Stop(void *dev) { return 0; }

/* length: samples of all channels */
int AlsaDex_AO_WriteData(void *dev, const double *buf, uint32_t length, int timeout, uint32_t *actual)
{
    ao.data = realloc(ao.data, length * sizeof(double));
    memcpy(ao.data, buf, length * sizeof(double));
    ao.length = length;
    *actual = length;
    return 0;
}

/* channel -1: one value per channel, in channel order */
int AlsaDex_AO_WriteSinglePoint(void *dev, const double *values, int channel)
{
    for (int i = 0; i < (channel < 0 ? 4 : 1); i++)
        ao.point[channel < 0 ? i : channel & 3] = values[i];
    return 0;
}

int AlsaDex_AO_WaitUntilDone(void *dev, int *done, int timeout)
{
    *done = 1;
    return 0;
}

/* DI, DO: one byte per line, 8 lines a port */
int AlsaDex_DI_AddLines(void *dev, const int *ports, uint32_t count) { return 0; }
int AlsaDex_DI_SetMode(void *dev, int mode) { return 0; }
int AlsaDex_DI_Start(void *dev) { return 0; }
int AlsaDex_DO_AddLines(void *dev, const int *ports, uint32_t count) { return 0; }
int AlsaDex_DO_SetMode(void *dev, int mode) { return 0; }
int AlsaDex_DO_Start(void *dev) { return 0; }

int AlsaDex_DI_ReadSinglePoint(void *dev, uint8_t *values, int port)
{
    memcpy(values, dio[port % 6], 8);
    return 0;
}

int AlsaDex_DO_WriteSinglePoint(void *dev, const uint8_t *values, int port)
{
    memcpy(dio[port % 6], values, 8);
    return 0;
}

/* CI */
int AlsaDex_CI_EnableChannel(void *dev, uint32_t channel) { return 0; }
int AlsaDex_CI_SetSourceTerminal(void *dev, uint32_t channel, int terminal) { return 0; }
int AlsaDex_CI_SetGateTerminal(void *dev, uint32_t channel, int terminal) { return 0; }
int AlsaDex_CI_SetAuxTerminal(void *dev, uint32_t channel, int terminal) { return 0; }
int AlsaDex_CI_SetOutTerminal(void *dev, uint32_t channel, int terminal) { return 0; }
int AlsaDex_CI_SetCounterType(void *dev, uint32_t channel, int type) { return 0; }
int AlsaDex_CI_SetSignalReverse(void *dev, uint32_t channel, int reverse) { return 0; }
int AlsaDex_CI_SetZReloadEnabled(void *dev, uint32_t channel, int enabled) { return 0; }
int AlsaDex_CI_SetPauseTriggerLevel(void *dev, uint32_t channel, int enable, int level) { return 0; }
int AlsaDex_CI_SetEdgeCountEvent(void *dev, uint32_t channel, int idleState, uint32_t threshold) { return 0; }
int AlsaDex_CI_SetMode(void *dev, uint32_t channel, int mode) { return 0; }
int AlsaDex_CI_SetTimeBase(void *dev, uint32_t channel, int timeBase) { return 0; }
int AlsaDex_CI_SetSampleClock(void *dev, uint32_t channel, int type, int terminal, double rate) { return 0; }
int AlsaDex_CI_SetStartTriggerType(void *dev, uint32_t channel, int type) { return 0; }
int AlsaDex_CI_SetDigitalStartTrigger(void *dev, uint32_t channel, int source, int edge) { return 0; }
int AlsaDex_CI_SendSoftTrigger(void *dev, uint32_t channel) { return 0; }
int AlsaDex_CI_Stop(void *dev, uint32_t channel) { return 0; }

int AlsaDex_CI_SetCounterParament(void *dev, uint32_t channel, int initCount, int direction)
{
    ci[channel & 3].init = initCount;
    ci[channel & 3].direction = direction;
    return 0;
}

int AlsaDex_CI_SetSamplesToAcquire(void *dev, uint32_t channel, uint32_t samples)
{
    ci[channel & 3].samples = samples;
    return 0;
}

int AlsaDex_CI_Start(void *dev, uint32_t channel)
{
    ci[channel & 3].reads = 0;
    return 0;
}

static uint32_t count(uint32_t channel)
{
    int step = 1000 * (int)(channel + 1) * (ci[channel & 3].direction == 1 ? -1 : 1);
    return (uint32_t)(ci[channel & 3].init + step * (int64_t)++ci[channel & 3].reads);
}

int AlsaDex_CI_CheckBufferStatus(void *dev, uint32_t channel, uint64_t *available, uint64_t *transferred, int *overrun)
{
    *available = ci[channel & 3].samples;
    *transferred = ci[channel & 3].reads;
    *overrun = 0;
    return 0;
}

int AlsaDex_CI_ReadSingleCountValue(void *dev, uint32_t channel, uint32_t *value)
{
    *value = count(channel);
    return 0;
}

int AlsaDex_CI_ReadCountValues(void *dev, uint32_t channel, uint32_t *values, uint32_t length, int timeout, uint64_t *actual)
{
    for (uint32_t i = 0; i < length; i++)
        values[i] = count(channel);
    *actual = length;
    return 0;
}

int AlsaDex_CI_ReadSingleMeasureValue(void *dev, uint32_t channel, double *value1, double *value2, int timeout)
{
    *value1 = 1000.0 * (channel + 1);
    *value2 = 1 / *value1;
    return 0;
}

int AlsaDex_CI_ReadMeasureValues(void *dev, uint32_t channel, double *values1, double *values2, uint32_t length, int timeout,
                                 uint64_t *actual)
{
    for (uint32_t i = 0; i < length; i++)
        AlsaDex_CI_ReadSingleMeasureValue(dev, channel, &values1[i], &values2[i], timeout);
    *actual = length;
    return 0;
}
