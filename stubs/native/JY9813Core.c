/* Stand-in for the 9813 digitizer library JY9813Core.dll (001 ZALDARIX): open, identity, calibration, reference
   clock, channel/rate/mode/trigger setup and finite/continuous acquisition. One board, slot 0, answers an open.
   Reads fill the caller's buffer, interleaved by scan, with volts computed from the sample index and the channel
   (see wave) on each channel's range. A finite or continuous run gets its samples at the set rate since Start, a
   finite one up to its samples to acquire (a read waits for them, up to its timeout). Every call succeeds. */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

static struct
{
    int nch, ch[4], mode;
    double lo[4], hi[4], rate, t0;
    uint64_t samples, index;
} ai = { .rate = 2000 };

/* 1/4 full scale sine of period 100 samples, offset by channel * 1/32 full scale, as volts on the channel's range */
static double wave(uint64_t n, int i)
{
    double fs = 0.25 * sin(2 * M_PI * (double)(n % 100) / 100.0) + ai.ch[i] / 32.0;
    return fs * (ai.hi[i] - ai.lo[i]) / 2 + (ai.hi[i] + ai.lo[i]) / 2;
}

int ZALDARIX_Open(int slot, void **dev)
{
    if (slot != 0)
        return -1;
    *dev = (void *)0x9813;
    return 0;
}

int ZALDARIX_OpenByName(const char *name, void **dev) { return ZALDARIX_Open(0, dev); }
int ZALDARIX_Close(void *dev) { return 0; }
int ZALDARIX_SetDeviceStatusLed(void *dev, int enable, uint32_t frequency) { return 0; }
int ZALDARIX_SetDeviceReferenceClock(void *dev, int source, double frequency) { return 0; }
int ZALDARIX_UpdateCalibrationInfo(void *dev) { return 0; }

int ZALDARIX_GetDeviceID(void *dev, int *id)
{
    *id = 0x9813;
    return 0;
}

int ZALDARIX_GetDeviceSerialNumber(void *dev, char *serial, int length)
{
    strncpy(serial, "9813000001", length);
    return 0;
}

int ZALDARIX_AI_EnableChannel(void *dev, int count, const uint8_t *channels, const double *low, const double *high,
                              const int *coupling, const int *impedance)
{
    ai.nch = count > 4 ? 4 : count;
    for (int i = 0; i < ai.nch; i++)
    {
        ai.ch[i] = channels[i];
        ai.lo[i] = low[i];
        ai.hi[i] = high[i];
    }
    return 0;
}

int ZALDARIX_AI_SetSampleRate(void *dev, double rate, double *actual)
{
    ai.rate = rate;
    *actual = rate;
    return 0;
}

int ZALDARIX_AI_SetMode(void *dev, int mode)
{
    ai.mode = mode;
    return 0;
}

int ZALDARIX_AI_SetSamplesToAcquire(void *dev, uint64_t samples)
{
    ai.samples = samples;
    return 0;
}

int ZALDARIX_AI_SetStartTriggerType(void *dev, int type) { return 0; }
int ZALDARIX_AI_SetReferenceTriggerType(void *dev, int type) { return 0; }
int ZALDARIX_AI_SetAnalogEdgeStartTrigger(void *dev, uint32_t source, int condition, double threshold) { return 0; }
int ZALDARIX_AI_SetAnalogEdgeReferenceTrigger(void *dev, uint32_t source, int condition, double threshold) { return 0; }
int ZALDARIX_AI_SetAnalogHysteresisStartTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int ZALDARIX_AI_SetAnalogHysteresisReferenceTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int ZALDARIX_AI_SetAnalogWindowStartTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int ZALDARIX_AI_SetAnalogWindowReferenceTrigger(void *dev, uint32_t source, int condition, double high, double low) { return 0; }
int ZALDARIX_AI_SetPreTriggerSamples(void *dev, uint32_t samples) { return 0; }
int ZALDARIX_AI_SetReTriggerCount(void *dev, uint64_t count) { return 0; }

#define PACE_T0 ai.t0
#define PACE_RATE ai.rate
#define PACE_FINITE (ai.mode == 0)
#define PACE_SAMPLES ai.samples
#define PACE_WAITS 1
#include "pace.h"

int ZALDARIX_AI_Start(void *dev)
{
    ai.index = 0;
    ai.t0 = now();
    return 0;
}

int ZALDARIX_AI_Stop(void *dev) { return 0; }

/* available: the samples per channel produced since Start and not read */
int ZALDARIX_AI_CheckBufferStatus(void *dev, uint64_t *available, uint64_t *transferred, int *overrun)
{
    *available = produced() > ai.index ? produced() - ai.index : 0;
    *transferred = produced();
    *overrun = 0;
    return 0;
}

/* length: samples per channel */
int ZALDARIX_AI_ReadData(void *dev, double *buf, uint32_t length, int timeout, uint32_t *actual)
{
    wait_produced(ai.index + length, timeout);
    for (uint32_t s = 0; s < length; s++)
        for (int i = 0; i < ai.nch; i++)
            buf[s * ai.nch + i] = wave(ai.index + s, i);
    ai.index += length;
    *actual = length;
    return 0;
}
