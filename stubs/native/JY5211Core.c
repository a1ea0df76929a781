/* Stand-in for the 5211 counter card library JY5211Core (004 MELDALIA): one card, slot 0, with
   eight counters and PFI lines. Every call succeeds but a measure read on counter 7 (below).
   Counts: sample n (from 0, running since CI_Start) of counter c reads init + (n+1)*(c+1), or
   init - (n+1)*(c+1) when counting down.
   Measurements: counter c gives the pair (0.0004*(c+1), 0.0006*(c+1)) seconds, a steady signal;
   counter 7 has no input, so a single-point measure read on it fails at once with the measurement
   timeout (-10806).
   CO: what is written is kept; status reports all written samples and pulses sent, and a train of a set
   pulse count (Single mode) its pulses sent at timebase / (high + low ticks) since CO_Start, up to that count.
   DI lines read back what DO last wrote on them. */
#include <stdint.h>
#include <string.h>
#include "clock.h"

#define HANDLE ((void *)0x5211)
#define COUNTERS 8
#define LINES 256

static uint32_t ci_init[COUNTERS], ci_samples[COUNTERS];
static int ci_dir[COUNTERS];
static uint64_t ci_read[COUNTERS];
static uint64_t co_samples[COUNTERS];
static uint32_t co_pulses[COUNTERS];
static int co_pulse_count[COUNTERS];
static double co_timebase[COUNTERS], co_ticks[COUNTERS], co_start[COUNTERS];
static uint32_t lines[LINES];
static int ref_clock;

int MELDALIA_Open(int slotNumber, void **hDevice)
{
    *hDevice = slotNumber == 0 ? HANDLE : 0;
    return slotNumber == 0 ? 0 : -1;
}

int MELDALIA_OpenByName(const char *cardName, void **hDevice)
{
    *hDevice = HANDLE;
    return 0;
}

int MELDALIA_GetDeviceID(void *hDevice, int *deviceID) { *deviceID = 0x5211; return 0; }

int MELDALIA_GetDeviceSerialNumber(void *hDevice, unsigned char *serialNumber, int length)
{
    strncpy((char *)serialNumber, "5211000001", length);
    return 0;
}

int MELDALIA_Close(void *hDevice) { return 0; }
int MELDALIA_SetPFIPower(void *hDevice, int levelStandard) { return 0; }

int MELDALIA_SetPFIFilter(void *hDevice, int line, int filterEnabled, int minPulseWidth, int *actualMinPulseWidth)
{
    *actualMinPulseWidth = minPulseWidth;
    return 0;
}

int MELDALIA_SetDeviceReferenceClock(void *hDevice, int refClkSource, int refClkSourceFreq) { ref_clock = refClkSource; return 0; }
int MELDALIA_GetCurrentReferenceClock(void *hDevice, int *refClkSource) { *refClkSource = ref_clock; return 0; }
int MELDALIA_GetReferenceClockLockedState(void *hDevice, int *locked) { *locked = 1; return 0; }
int MELDALIA_SignalRouting(void *hDevice, int sourceSignal, int terminal) { return 0; }
int MELDALIA_DisconnectSignalRouting(void *hDevice, int terminal) { return 0; }
int MELDALIA_SetDeviceStatusLed(void *hDevice, int enable, double frequency) { return 0; }

/* CI */
int MELDALIA_CI_EnableChannel(void *hDevice, uint32_t channel) { return 0; }
int MELDALIA_CI_SetCounterType(void *hDevice, uint32_t channel, int measureType) { return 0; }
int MELDALIA_CI_SetZReloadEnabled(void *hDevice, uint32_t channel, int zSignalEnable) { return 0; }

int MELDALIA_CI_SetCounterParament(void *hDevice, uint32_t channel, uint32_t initCount, int countDirection)
{
    ci_init[channel % COUNTERS] = initCount;
    ci_dir[channel % COUNTERS] = countDirection;
    return 0;
}

int MELDALIA_CI_SetSourceTermianl(void *hDevice, uint32_t channel, int sourceTerminal) { return 0; }
int MELDALIA_CI_SetGateTermianl(void *hDevice, uint32_t channel, int gateTerminal) { return 0; }
int MELDALIA_CI_SetAuxTermianl(void *hDevice, uint32_t channel, int auxTerminal) { return 0; }
int MELDALIA_CI_SetEdgeCountEventTerminal(void *hDevice, uint32_t channel, int evtTerminal) { return 0; }
int MELDALIA_CI_SetEdgeCountEvent(void *hDevice, uint32_t channel, int idleState, uint32_t threshold) { return 0; }
int MELDALIA_CI_SetSignalReverse(void *hDevice, uint32_t channel, int reverseMask) { return 0; }
int MELDALIA_CI_SetSampleMode(void *hDevice, uint32_t channel, int mode) { return 0; }
int MELDALIA_CI_SetSampleClock(void *hDevice, uint32_t channel, int clkSource, int terminal, double sampleRate) { return 0; }

int MELDALIA_CI_SetTimebase(void *hDevice, uint32_t channel, int timebaseSrc, double externalTimebaseFreq, double *actualTimebaseFreq)
{
    *actualTimebaseFreq = externalTimebaseFreq;
    return 0;
}

int MELDALIA_CI_SetSamplesToAcquire(void *hDevice, uint32_t channel, uint32_t samplesToAcquire)
{
    ci_samples[channel % COUNTERS] = samplesToAcquire;
    return 0;
}

static uint32_t next_count(uint32_t channel)
{
    uint32_t c = channel % COUNTERS, step = (uint32_t)(++ci_read[c]) * (c + 1);
    return ci_dir[c] == 1 ? ci_init[c] - step : ci_init[c] + step;
}

int MELDALIA_CI_ReadSingleCountValue(void *hDevice, uint32_t channel, uint32_t *countValue)
{
    *countValue = next_count(channel);
    return 0;
}

int MELDALIA_CI_ReadSingleMeasureValue(void *hDevice, uint32_t channel, double *measureValue1, double *measureValue2, int timeout)
{
    *measureValue1 = 0.0004 * (channel % COUNTERS + 1);
    *measureValue2 = 0.0006 * (channel % COUNTERS + 1);
    return channel % COUNTERS == 7 ? -10806 : 0;
}

int MELDALIA_CI_ReadCountValues(void *hDevice, uint32_t channel, uint32_t *countValues, uint32_t dataLength, int timeout, uint64_t *actualReadLength)
{
    for (uint32_t i = 0; i < dataLength; i++)
        countValues[i] = next_count(channel);
    *actualReadLength = dataLength;
    return 0;
}

int MELDALIA_CI_ReadMeasureValues(void *hDevice, uint32_t channel, double *measureValues1, double *measureValues2, uint32_t dataLength, int timeout, uint64_t *actualReadLength)
{
    for (uint32_t i = 0; i < dataLength; i++)
        MELDALIA_CI_ReadSingleMeasureValue(hDevice, channel, &measureValues1[i], &measureValues2[i], timeout);
    *actualReadLength = dataLength;
    return 0;
}

int MELDALIA_CI_Start(void *hDevice, uint32_t channel) { ci_read[channel % COUNTERS] = 0; return 0; }
int MELDALIA_CI_Stop(void *hDevice, uint32_t channel) { return 0; }

int MELDALIA_CI_CheckBufferStatus(void *hDevice, uint32_t channel, uint64_t *avaliableSamples, uint64_t *transferedSamples, int *overrun)
{
    *avaliableSamples = *transferedSamples = ci_samples[channel % COUNTERS];
    *overrun = 0;
    return 0;
}

int MELDALIA_CI_SetStartTriggerType(void *hDevice, uint32_t channel, int triggerType) { return 0; }
int MELDALIA_CI_SetDigitalStartTrigger(void *hDevice, uint32_t channel, int triggerSource, int triggerEdge) { return 0; }
int MELDALIA_CI_SetPauseTriggerLevel(void *hDevice, uint32_t channel, int enable, int level) { return 0; }
int MELDALIA_CI_SendSoftTrigger(void *hDevice, uint32_t channel) { return 0; }
int MELDALIA_CI_ConfigSync(void *hDevice, uint32_t channel, int syncMode, int terminal) { return 0; }

/* CO: a sample is three words, high ticks, low ticks and pulse count */
int MELDALIA_CO_EnableChannel(void *hDevice, uint32_t channel) { return 0; }

int MELDALIA_CO_SetCounterParament(void *hDevice, uint32_t channel, int pulseCount, int idleState, double delay)
{
    co_pulse_count[channel % COUNTERS] = pulseCount;
    return 0;
}

int MELDALIA_CO_SetSourceTermianl(void *hDevice, uint32_t channel, int sourceTerminal) { return 0; }

int MELDALIA_CO_SetTimebase(void *hDevice, uint32_t channel, int timebaseSrc, double externalTimebaseFreq, double *actualTimebaseFreq)
{
    static const double internal[] = { 200e6, 5e6, 100e3 };
    *actualTimebaseFreq = co_timebase[channel % COUNTERS] = timebaseSrc >= 0 && timebaseSrc < 3 ? internal[timebaseSrc] : externalTimebaseFreq;
    return 0;
}

int MELDALIA_CO_SetOutTermianl(void *hDevice, uint32_t channel, int outTerminal) { return 0; }
int MELDALIA_CO_SetSampleMode(void *hDevice, uint32_t channel, int mode) { return 0; }
int MELDALIA_CO_SetSamplesToUpdate(void *hDevice, uint32_t channel, uint32_t samplesToUpdate) { return 0; }
int MELDALIA_CO_SetFrequency(void *hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks) { co_ticks[channel % COUNTERS] = (double)highTicks + lowTicks; return 0; }
int MELDALIA_CO_SetFrequencyOnFly(void *hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks) { return 0; }

int MELDALIA_CO_Start(void *hDevice, uint32_t channel)
{
    co_start[channel % COUNTERS] = now();
    return 0;
}

int MELDALIA_CO_Stop(void *hDevice, uint32_t channel)
{
    co_samples[channel % COUNTERS] = co_pulses[channel % COUNTERS] = 0;
    co_start[channel % COUNTERS] = 0;
    return 0;
}

int MELDALIA_CO_WriteData(void *hDevice, uint32_t channel, uint32_t *dataBuffer, uint32_t dataLength, int timeout, uint32_t *actualWriteLength)
{
    for (uint32_t i = 0; i < dataLength; i++)
        co_pulses[channel % COUNTERS] += dataBuffer[i * 3 + 2];
    co_samples[channel % COUNTERS] += dataLength;
    *actualWriteLength = dataLength;
    return 0;
}

int MELDALIA_CO_CheckBufferStatus(void *hDevice, uint32_t channel, uint32_t *bufferAvailable, uint64_t *samplesTransfered, int *underflow)
{
    *bufferAvailable = 16000000;
    *samplesTransfered = co_samples[channel % COUNTERS];
    *underflow = 0;
    return 0;
}

int MELDALIA_CO_CheckCounterStatus(void *hDevice, uint32_t channel, uint32_t *pulseTransfered, int *underflow)
{
    uint32_t c = channel % COUNTERS;
    double sent = co_start[c] > 0 && co_ticks[c] > 0 ? (now() - co_start[c]) * co_timebase[c] / co_ticks[c] : 0;
    *pulseTransfered = co_pulse_count[c] > 0 ? (uint32_t)(sent < co_pulse_count[c] ? sent : co_pulse_count[c]) : co_pulses[c];
    *underflow = 1;
    return 0;
}

int MELDALIA_CO_SetStartTriggerType(void *hDevice, uint32_t channel, int triggerType) { return 0; }
int MELDALIA_CO_SetDigitalStartTrigger(void *hDevice, uint32_t channel, int triggerSource, int triggerEdge) { return 0; }
int MELDALIA_CO_SendSoftTrigger(void *hDevice, uint32_t channel) { return 0; }
int MELDALIA_CO_ConfigSync(void *hDevice, uint32_t channel, int syncMode, int terminal) { return 0; }

/* DIO */
int MELDALIA_DI_EnableLines(void *hDevice, uint32_t *ids, uint32_t linesCount) { return 0; }
int MELDALIA_DO_EnableLines(void *hDevice, uint32_t *ids, uint32_t linesCount) { return 0; }

int MELDALIA_DI_ReadSinglePoint(void *hDevice, uint32_t *ids, uint32_t linesCount, uint32_t *regValues)
{
    for (uint32_t i = 0; i < linesCount; i++)
        regValues[i] = lines[ids[i] % LINES];
    return 0;
}

int MELDALIA_DO_WriteSinglePoint(void *hDevice, uint32_t *ids, uint32_t linesCount, uint32_t *regValues)
{
    for (uint32_t i = 0; i < linesCount; i++)
        lines[ids[i] % LINES] = regValues[i];
    return 0;
}
