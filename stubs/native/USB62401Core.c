/* Stand-in for the USB-62401 driver library USB62401Core.dll (024_ELDETO/src/USB62401Import.cs):
   one module, number 0. AI raw values are signed micro-units of the physical value of channel c at
   sample n (see wave): volts, ohms on RTD inputs (config 3-5), thermocouple EMF (config 7, 10); a finite
   run is done, and a double-buffer half ready, once its samples' time has passed at the sample
   rate. The cold junction reads 25 C and ADC_to_Thermo converts at 40 uV/C for every type. DI reads
   back what DO last wrote while the DIO lines are configured 1 (8 out, 8 in); configured 0 (all in),
   nothing drives them and DI reads 0. The counter counts 1000 edges per read from its initial count; in a measure
   mode (2, 3) it reads a period of 80000 ticks. Every call succeeds. */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

#define CARD_ID 1
static uint16_t chan_cfg[4], dio_cfg;
static uint16_t nch, chans[4];
static uint32_t *run_buf, run_count, do_port;
static int rate;
static uint64_t index_, halves, single_index;
static double t0;
static uint16_t gptc_mode;
static uint32_t gptc_count;

#include "clock.h"

static double wave(uint64_t n, int c)
{
    double s = 0.1 * (c + 1) * sin(2 * M_PI * (double)(n % 100) / 100.0);
    uint16_t cfg = chan_cfg[c & 3];
    if (cfg >= 3 && cfg <= 5)
        return 110.0 + 10.0 * s;
    if (cfg == 7 || cfg == 10)
        return s / 10.0;
    return s;
}

static void fill(uint32_t *buf, uint32_t count)
{
    uint32_t scans = nch ? count / nch : 0;
    for (uint32_t i = 0; i < scans; i++)
        for (int k = 0; k < nch; k++)
            *buf++ = (uint32_t)(int32_t)lround(wave(index_ + i, chans[k]) * 1e6);
    index_ += scans;
}

short UD_Register_Card(uint16_t type, uint16_t num) { return num == 0 ? CARD_ID : -1; }

short UD_AI_2401_Config(uint16_t card, uint16_t c0, uint16_t c1, uint16_t c2, uint16_t c3, uint16_t trig)
{
    chan_cfg[0] = c0, chan_cfg[1] = c1, chan_cfg[2] = c2, chan_cfg[3] = c3;
    return 0;
}

short UD_AI_2401_PollConfig(uint16_t card, uint16_t speed, uint16_t m0, uint16_t m1, uint16_t m2, uint16_t m3)
{
    single_index = 0;
    return 0;
}

short UD_AI_2401_Scale32(uint16_t card, uint16_t range, uint16_t cfg, uint32_t raw, double *value)
{
    *value = (int32_t)raw * 1e-6;
    return 0;
}

short ADC_to_Thermo(uint16_t type, double volt, double cold, double *temp)
{
    *temp = cold + volt / 40e-6;
    return 0;
}

short UD_Read_ColdJunc_Thermo(uint16_t card, double *temp)
{
    *temp = 25.0;
    return 0;
}

short UD_AI_ContReadMultiChannels(uint16_t card, uint16_t numChans, const uint16_t *ch, const uint16_t *ranges, void *buffer,
                                  uint32_t readCount, int32_t sampleRate, uint16_t syncMode)
{
    nch = numChans > 4 ? 4 : numChans;
    memcpy(chans, ch, nch * sizeof(uint16_t));
    run_buf = buffer;
    run_count = readCount;
    rate = sampleRate > 0 ? sampleRate : 1;
    index_ = halves = 0;
    t0 = now();
    return 0;
}

short UD_AI_ReadMultiChannels(uint16_t card, uint16_t numChans, const uint16_t *ch, const uint16_t *ranges, uint32_t *buffer)
{
    for (int k = 0; k < numChans; k++)
        buffer[k] = (uint32_t)(int32_t)lround(wave(single_index, ch[k]) * 1e6);
    single_index++;
    return 0;
}

short UD_AI_AsyncDblBufferMode(uint16_t card, int enable) { return 0; }

/* finite run: done once its samples' time has passed; the whole run then lands in the buffer */
short UD_AI_AsyncCheck(uint16_t card, uint8_t *stopped, uint32_t *accessCnt)
{
    *stopped = (now() - t0) * rate >= (nch ? run_count / nch : 0);
    *accessCnt = *stopped ? run_count : 0;
    if (*stopped)
        fill(run_buf, run_count);
    return 0;
}

short UD_AI_AsyncDblBufferHalfReady(uint16_t card, uint8_t *halfReady, uint8_t *stopped)
{
    uint32_t half_scans = nch ? run_count / 2 / nch : 0;
    *stopped = 0;
    *halfReady = (now() - t0) * rate >= (double)(halves + 1) * half_scans;
    return 0;
}

short UD_AI_AsyncDblBufferTransfer32(uint16_t card, void *buffer)
{
    fill(buffer, run_count / 2);
    halves++;
    return 0;
}

short UD_AI_AsyncClear(uint16_t card, uint32_t *accessCnt)
{
    *accessCnt = 0;
    return 0;
}

short UD_AI_InitialMemoryAllocated(uint16_t card, uint32_t *memSize)
{
    *memSize = 16384;
    return 0;
}

short UD_DIO_2401_Config(uint16_t card, uint16_t cfg)
{
    dio_cfg = cfg;
    return 0;
}

short UD_DI_ReadPort(uint16_t card, uint16_t port, uint32_t *value)
{
    *value = dio_cfg == 1 ? do_port : 0;
    return 0;
}

short UD_DO_WritePort(uint16_t card, uint16_t port, uint32_t value)
{
    do_port = value;
    return 0;
}

short UD_GPTC_Setup_N(uint16_t card, uint16_t ctr, uint16_t mode, uint16_t src, uint16_t pol, uint32_t reg1, uint32_t reg2, uint32_t count)
{
    gptc_mode = mode;
    gptc_count = reg1;
    return 0;
}

short UD_GPTC_Control(uint16_t card, uint16_t ctr, uint16_t param, uint16_t value) { return 0; }

short UD_GPTC_Read(uint16_t card, uint16_t ctr, uint32_t *value)
{
    *value = (gptc_mode == 2 || gptc_mode == 3) ? 80000 : (gptc_count += 1000);
    return 0;
}

short UD_GPTC_Clear(uint16_t card, uint16_t ctr)
{
    gptc_count = 0;
    return 0;
}
