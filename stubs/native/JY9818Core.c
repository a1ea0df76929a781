/* Stand-in for the 9818 digitizer library JY9818Core.dll (011 MELMETO): open, identity, channel, clock,
   trigger and sync setup, finite/continuous/streaming acquisition, raw-to-volt scaling. One board, slot 0,
   answers an open. Reads fill the caller's buffer, interleaved by scan, with 16-bit samples computed from
   the sample index and the channel (see wave); scaled reads and ScaleData map them onto each channel's
   range. A finite, continuous or streaming run gets its samples at the set rate since Start, a finite one up to
   its samples to acquire (a read waits for them, up to its timeout). Every call succeeds, but a Start while the
   board's run is going (not yet stopped) fails with -10008, resource reserved, and the raw reads return the
   error a test set with stub_fail_reads (not a driver call). */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

static struct
{
    int nch, ch[8], mode, running;
    double lo[8], hi[8], rate, t0;
    uint64_t samples, index;
} ai = { .rate = 2000 };
static int read_error;

void stub_fail_reads(int code) { read_error = code; }

/* 1/4 full scale sine of period 100 samples, offset by channel * 1/32 full scale */
static int16_t wave(uint64_t n, int channel)
{
    return (int16_t)lround((0.25 * sin(2 * M_PI * (double)(n % 100) / 100.0) + channel / 32.0) * 32768.0);
}

static double scale(int16_t raw, int i)
{
    return raw / 32768.0 * (ai.hi[i] - ai.lo[i]) / 2 + (ai.hi[i] + ai.lo[i]) / 2;
}

int MELMETO_Open(int slot, void **dev)
{
    if (slot != 0)
        return -1;
    *dev = (void *)0x9818;
    return 0;
}

int MELMETO_OpenByName(const char *name, void **dev) { return MELMETO_Open(0, dev); }
int MELMETO_Close(void *dev) { return 0; }
int MELMETO_DisableCalibration(void *dev, int disable) { return 0; }
int MELMETO_SetDeviceStatusLed(void *dev, int enable, uint32_t frequency) { return 0; }
int MELMETO_SetDeviceReferenceClock(void *dev, int source, double frequency) { return 0; }
int MELMETO_UpdateCalibrationInfo(void *dev) { return 0; }
int MELMETO_SignalRouting(void *dev, int source, int destination) { return 0; }
int MELMETO_DisconnectSignalRouting(void *dev, int source, int destination) { return 0; }
int MELMETO_SetAISampleClkSyncTopology(void *dev, int topology) { return 0; }

int MELMETO_GetDeviceID(void *dev, int *id)
{
    *id = 0x9818;
    return 0;
}

int MELMETO_GetDeviceSerialNumber(void *dev, char *serial, int length)
{
    strncpy(serial, "9818000001", length);
    return 0;
}

int MELMETO_AI_EnableChannel(void *dev, int count, const uint8_t *channels, const double *low, const double *high,
                             const int *coupling, const int *impedance)
{
    ai.nch = count > 8 ? 8 : count;
    for (int i = 0; i < ai.nch; i++)
    {
        ai.ch[i] = channels[i];
        ai.lo[i] = low[i];
        ai.hi[i] = high[i];
    }
    return 0;
}

int MELMETO_AI_SetSampleClock(void *dev, int source, double externalRate) { return 0; }
int MELMETO_AI_CommitPLLConfiguration(void *dev) { return 0; }

int MELMETO_AI_SetSampleRate(void *dev, double rate, double *actual)
{
    ai.rate = rate;
    *actual = rate;
    return 0;
}

int MELMETO_AI_SetMode(void *dev, int mode)
{
    ai.mode = mode;
    return 0;
}

int MELMETO_AI_SetSamplesToAcquire(void *dev, uint64_t samples)
{
    ai.samples = samples;
    return 0;
}

int MELMETO_AI_SetStartTriggerType(void *dev, int type) { return 0; }
int MELMETO_AI_SetReferenceTriggerType(void *dev, int type) { return 0; }
int MELMETO_AI_SetDigitalStartTrigger(void *dev, int edge, int source) { return 0; }
int MELMETO_AI_SetDigitalReferenceTrigger(void *dev, int edge, int source) { return 0; }
int MELMETO_AI_SetAnalogEdgeStartTrigger(void *dev, uint32_t source, int condition, double threshold) { return 0; }
int MELMETO_AI_SetAnalogEdgeReferenceTrigger(void *dev, uint32_t source, int condition, double threshold) { return 0; }
int MELMETO_AI_SetAnalogHysteresisStartTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int MELMETO_AI_SetAnalogHysteresisReferenceTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int MELMETO_AI_SetAnalogWindowStartTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int MELMETO_AI_SetAnalogWindowReferenceTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int MELMETO_AI_SetPreTriggerSamples(void *dev, uint32_t samples) { return 0; }
int MELMETO_AI_SetReTriggerCount(void *dev, uint64_t count) { return 0; }
int MELMETO_AI_DisableTriggerDelay(void *dev, int disable) { return 0; }
int MELMETO_AI_DisableMultiCardTriggerSync(void *dev, int disable) { return 0; }
int MELMETO_AI_SendSoftTrigger(void *dev, int mode) { return 0; }

#define PACE_T0 ai.t0
#define PACE_RATE ai.rate
#define PACE_FINITE (ai.mode == 0)
#define PACE_SAMPLES ai.samples
#define PACE_WAITS 1
#include "pace.h"

int MELMETO_AI_Start(void *dev)
{
    if (ai.running)
        return -10008;
    ai.running = 1;
    ai.index = 0;
    ai.t0 = now();
    return 0;
}

int MELMETO_AI_Stop(void *dev)
{
    ai.running = 0;
    return 0;
}

/* available: the samples per channel produced since Start and not read */
int MELMETO_AI_CheckBufferStatus(void *dev, uint64_t *available, uint64_t *transferred, int *overrun)
{
    *available = produced() > ai.index ? produced() - ai.index : 0;
    *transferred = ai.index;
    *overrun = 0;
    return 0;
}

/* length: samples per channel */
int MELMETO_AI_ReadRawData(void *dev, int16_t *buf, uint32_t length, int timeout, uint32_t *actual)
{
    if (read_error)
        return read_error;
    wait_produced(ai.index + length, timeout);
    for (uint32_t s = 0; s < length; s++)
        for (int i = 0; i < ai.nch; i++)
            buf[s * ai.nch + i] = wave(ai.index + s, ai.ch[i]);
    ai.index += length;
    *actual = length;
    return 0;
}

int MELMETO_AI_ReadData(void *dev, double *buf, uint32_t length, int timeout, uint32_t *actual)
{
    wait_produced(ai.index + length, timeout);
    for (uint32_t s = 0; s < length; s++)
        for (int i = 0; i < ai.nch; i++)
            buf[s * ai.nch + i] = scale(wave(ai.index + s, ai.ch[i]), i);
    ai.index += length;
    *actual = length;
    return 0;
}

/* length: samples per channel */
int MELMETO_AI_ScaleData(void *dev, int count, const int16_t *raw, double *scaled, int length)
{
    for (int k = 0; k < length * count; k++)
        scaled[k] = scale(raw[k], k % count);
    return 0;
}
