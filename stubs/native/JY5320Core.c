/* Stand-in for the 5321-5324 card library JY5320Core (006 TELTEZO): one card, slot 0, a 32-channel
   24-bit card (device ID 0x5321), two counters and eight DIO ports of two lines. Every call succeeds
   but an AI Start while its run is going.
   AI: sample n (from 0, running since AI_Start) of channel c is the 16-bit code 1000*(c+1) + n%1000,
   the same code shifted up 16 bits in 32-bit reads, or that code / 32767 * the channel's high range
   in volts. A finite or continuous task gets them at the rate since Start, a finite one up to its samples
   to acquire (a read waits for them, up to its timeout).
   CI: sample n of counter c counts init + (n+1)*(c+1) (minus when counting down); measurements give
   the frequency and period (frequency/period type), else the high and low times, of the pulse train
   counter c sees: high 0.0004*(c+1) s, low 0.0006*(c+1) s.
   CO: what is written is kept; status reports all samples and pulses sent (the train is done), but a
   single-point train of n pulses only waits done once n periods have passed since Start.
   DIO: DI reads give back what DO last wrote on each port. */
#include <stdint.h>
#include <string.h>
#include <time.h>

#define HANDLE ((void *)0x5320)
#define COUNTERS 8
#define PORTS 16

static int ai_count, ai_ids[32], ai_mode, ai_running;
static double ai_high[32], ai_rate = 1, ai_t0;
static uint32_t ai_samples;
static uint64_t ai_n;
static int di_ports[PORTS], di_count, do_ports[PORTS], do_count;
static uint8_t lines[PORTS][2];
static int ci_init[COUNTERS], ci_dir[COUNTERS], ci_type[COUNTERS];
static uint32_t ci_samples[COUNTERS];
static uint64_t ci_read[COUNTERS];
static uint64_t co_samples[COUNTERS];
static uint32_t co_pulses[COUNTERS];
static int co_pulse_count[COUNTERS];
static double co_ticks[COUNTERS], co_timebase[COUNTERS], co_t0[COUNTERS];

#define PACE_T0 ai_t0
#define PACE_RATE ai_rate
#define PACE_FINITE (ai_mode == 0)
#define PACE_SAMPLES ai_samples
#define PACE_WAITS (ai_mode == 0 || ai_mode == 1)
#include "pace.h"

int TELTEZO_Open(int slotNumber, void **hDevice)
{
    *hDevice = slotNumber == 0 ? HANDLE : 0;
    return slotNumber == 0 ? 0 : -1;
}

int TELTEZO_OpenByAliasName(const char *cardNumber, void **hDevice) { *hDevice = HANDLE; return 0; }
int TELTEZO_Close(void *hDevice) { return 0; }
int TELTEZO_SetDeviceProperty(void *hDevice, int devicePrepety) { return 0; }
int TELTEZO_SignalRouting(void *hDevice, int sourceSignal, int distination) { return 0; }
int TELTEZO_DisconnectSignalRouting(void *hDevice, int distination) { return 0; }
int TELTEZO_GetDeviceID(void *hDevice, int *deviceID) { *deviceID = 0x5321; return 0; }

int TELTEZO_GetDeviceSerialNumber(void *hDevice, unsigned char *serialNumber, int length)
{
    strncpy((char *)serialNumber, "5321000001", length);
    return 0;
}

int TELTEZO_SetDeviceReferenceClock(void *hDevice, uint32_t timeBaseSource) { return 0; }
int TELTEZO_SetDeviceStatusLed(void *hDevice, int enable, uint32_t frequency) { return 0; }
int TELTEZO_DisableDigitalTriggerDelay(void *hDevice, int enable) { return 0; }
int TELTEZO_DisableAICalibration(void *hDevice, int disable) { return 0; }

/* AI */
int TELTEZO_AI_EnableChannel(void *hDevice, uint32_t channelCount, uint8_t *channels, double *lowRegion, double *highRegion, int *bandwidth)
{
    ai_count = channelCount > 32 ? 32 : channelCount;
    for (int i = 0; i < ai_count; i++)
    {
        ai_ids[i] = channels[i];
        ai_high[i] = highRegion[i];
    }
    return 0;
}

int TELTEZO_AI_SetSampleClock(void *hDevice, int clockSource, int terminal, double externalClockRate) { return 0; }

int TELTEZO_AI_SetSampleRate(void *hDevice, double sampleRate, double *actualSampleRate)
{
    ai_rate = *actualSampleRate = sampleRate;
    return 0;
}

int TELTEZO_AI_SetDSMode(void *hDevice, uint8_t enable) { return 0; }
int TELTEZO_AI_SetMode(void *hDevice, uint32_t mode) { ai_mode = mode; return 0; }
int TELTEZO_AI_SetSamplesToAcquire(void *hDevice, uint32_t sampleToAcquire) { ai_samples = sampleToAcquire; return 0; }
int TELTEZO_AI_Start(void *hDevice) { if (ai_running) return -10008; ai_running = 1; ai_n = 0; ai_t0 = now(); return 0; }
int TELTEZO_AI_Stop(void *hDevice) { ai_running = 0; return 0; }

static int16_t raw(uint64_t n, int column) { return (int16_t)(1000 * (ai_ids[column] + 1) + n % 1000); }

int TELTEZO_AI_ReadRawData_U16(void *hDevice, int16_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    wait_produced(ai_n + dataLength, timeOut);
    for (uint32_t i = 0; i < dataLength; i++, ai_n++)
        for (int c = 0; c < ai_count; c++)
            dataBuffer[i * ai_count + c] = raw(ai_n, c);
    *actualReadLength = dataLength;
    return 0;
}

int TELTEZO_AI_ReadRawData_U32(void *hDevice, int32_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    wait_produced(ai_n + dataLength, timeOut);
    for (uint32_t i = 0; i < dataLength; i++, ai_n++)
        for (int c = 0; c < ai_count; c++)
            dataBuffer[i * ai_count + c] = (int32_t)raw(ai_n, c) << 16;
    *actualReadLength = dataLength;
    return 0;
}

/* the raw reads into a caller's pointer have the width of this card's ADC, 32 bits */
int TELTEZO_AI_ReadRawData(void *hDevice, int32_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    return TELTEZO_AI_ReadRawData_U32(hDevice, dataBuffer, dataLength, timeOut, actualReadLength);
}

int TELTEZO_AI_ReadData(void *hDevice, double *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    wait_produced(ai_n + dataLength, timeOut);
    for (uint32_t i = 0; i < dataLength; i++, ai_n++)
        for (int c = 0; c < ai_count; c++)
            dataBuffer[i * ai_count + c] = raw(ai_n, c) / 32767.0 * ai_high[c];
    *actualReadLength = dataLength;
    return 0;
}

/* channelID -1 reads every added channel, otherwise the one channel */
int TELTEZO_AI_ReadSinglePoint(void *hDevice, double *dataBuffer, int channelID)
{
    for (int c = 0, k = 0; c < ai_count; c++)
        if (channelID < 0 || ai_ids[c] == channelID)
            dataBuffer[k++] = raw(ai_n, c) / 32767.0 * ai_high[c];
    ai_n++;
    return 0;
}

int TELTEZO_AI_CheckBufferStatus(void *hDevice, uint64_t *avaliableSamples, uint64_t *tranferSamples, int *overrun)
{
    *avaliableSamples = produced() > ai_n ? produced() - ai_n : 0;
    *tranferSamples = produced();
    *overrun = 0;
    return 0;
}

int TELTEZO_AI_SetStartTriggerType(void *hDevice, int triggerType) { return 0; }
int TELTEZO_AI_SetDigitalStartTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int TELTEZO_AI_SetAnalogWindowStartTrigger(void *hDevice, uint32_t source, int condition, double high, double low) { return 0; }
int TELTEZO_AI_SetAnalogEdgeStartTrigger(void *hDevice, uint32_t source, int condition, double threshold) { return 0; }
int TELTEZO_AI_SetAnalogHysteresisStartTrigger(void *hDevice, uint32_t source, int condition, double high, double low) { return 0; }
int TELTEZO_AI_SetReferenceTriggerType(void *hDevice, int triggerType) { return 0; }
int TELTEZO_AI_SetDigitalReferenceTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int TELTEZO_AI_SetAnalogWindowReferenceTrigger(void *hDevice, uint32_t source, int condition, double high, double low) { return 0; }
int TELTEZO_AI_SetAnalogEdgeReferenceTrigger(void *hDevice, uint32_t source, int condition, double threshold) { return 0; }
int TELTEZO_AI_SetAnalogHysteresisReferenceTrigger(void *hDevice, uint32_t source, int condition, double high, double low) { return 0; }
int TELTEZO_AI_SetPreTriggerSamples(void *hDevice, uint32_t preTriggerSamples) { return 0; }
int TELTEZO_AI_SetReTriggerCount(void *hDevice, uint64_t reTriggerCount) { return 0; }
int TELTEZO_AI_SendSoftTrigger(void *hDevice, int triggerMode) { return 0; }

/* DIO: portID -1 means, for a DO write, every port added, two values each in the order added;
   for a DI read, all eight ports, two values each by port number */
static void add_lines(int *list, int *count, int *port, uint32_t portNum)
{
    *count = portNum > PORTS ? PORTS : portNum;
    memcpy(list, port, *count * sizeof(int));
}

int TELTEZO_DI_AddLines(void *hDevice, int *port, uint32_t portNum) { add_lines(di_ports, &di_count, port, portNum); return 0; }
int TELTEZO_DO_AddLines(void *hDevice, int *port, uint32_t portNum) { add_lines(do_ports, &do_count, port, portNum); return 0; }

int TELTEZO_DI_ReadSinglePoint(void *hDevice, uint8_t *readValue, int portID)
{
    for (int k = 0; k < (portID < 0 ? 8 : 1); k++)
        memcpy(readValue + 2 * k, lines[(portID < 0 ? k : portID) % PORTS], 2);
    return 0;
}

int TELTEZO_DO_WriteSinglePoint(void *hDevice, uint8_t *writeValue, int portID)
{
    for (int k = 0; k < (portID < 0 ? do_count : 1); k++)
        memcpy(lines[(portID < 0 ? do_ports[k] : portID) % PORTS], writeValue + 2 * k, 2);
    return 0;
}

int TELTEZO_DI_Start(void *hDevice) { return 0; }
int TELTEZO_DI_Stop(void *hDevice) { return 0; }
int TELTEZO_DO_Start(void *hDevice) { return 0; }
int TELTEZO_DO_Stop(void *hDevice) { return 0; }

/* CI */
int TELTEZO_CI_EnableChannel(void *hDevice, uint32_t channel) { return 0; }

int TELTEZO_CI_SetCounterParament(void *hDevice, uint32_t channel, int initCount, int countDirection)
{
    ci_init[channel % COUNTERS] = initCount;
    ci_dir[channel % COUNTERS] = countDirection;
    return 0;
}

int TELTEZO_CI_SetSourceTerminal(void *hDevice, uint32_t channel, int terminal) { return 0; }
int TELTEZO_CI_SetGateTerminal(void *hDevice, uint32_t channel, int terminal) { return 0; }
int TELTEZO_CI_SetAuxTerminal(void *hDevice, uint32_t channel, int terminal) { return 0; }
int TELTEZO_CI_SetOutTerminal(void *hDevice, uint32_t channel, int terminal) { return 0; }
int TELTEZO_CI_SetEdgeCountEvent(void *hDevice, uint32_t channel, int idleState, uint32_t threshold) { return 0; }
int TELTEZO_CI_SetPauseTriggerLevel(void *hDevice, uint32_t channel, int enable, int level) { return 0; }
int TELTEZO_CI_SetMode(void *hDevice, uint32_t channel, int mode) { return 0; }
int TELTEZO_CI_SetCounterType(void *hDevice, uint32_t channel, int type) { ci_type[channel % COUNTERS] = type; return 0; }
int TELTEZO_CI_SetSignalReverse(void *hDevice, uint32_t channel, int reverse) { return 0; }
int TELTEZO_CI_SetStartingEdge(void *hDevice, uint32_t channel, int edge) { return 0; }
int TELTEZO_CI_SetFirstSampleClock(void *hDevice, uint32_t channel, int ignore) { return 0; }
int TELTEZO_CI_SetZReloadEnabled(void *hDevice, uint32_t channel, int enabled) { return 0; }
int TELTEZO_CI_SetSampleClock(void *hDevice, uint32_t channel, int clockType, int terminal, double rate) { return 0; }

int TELTEZO_CI_SetSamplesToAcquire(void *hDevice, uint32_t channel, uint32_t samplesToAcquire)
{
    ci_samples[channel % COUNTERS] = samplesToAcquire;
    return 0;
}

static uint32_t next_count(uint32_t channel)
{
    uint32_t c = channel % COUNTERS, step = (uint32_t)(++ci_read[c]) * (c + 1);
    return ci_dir[c] == 1 ? ci_init[c] - step : ci_init[c] + step;
}

int TELTEZO_CI_ReadSingleCountValue(void *hDevice, uint32_t channel, uint32_t *countValue)
{
    *countValue = next_count(channel);
    return 0;
}

int TELTEZO_CI_ReadSingleMeasureValue(void *hDevice, uint32_t channel, double *measureValue1, double *measureValue2, int timeOut)
{
    double high = 0.0004 * (channel % COUNTERS + 1), low = 0.0006 * (channel % COUNTERS + 1);
    int frequency = ci_type[channel % COUNTERS] == 1; /* TELTEZO_CI_Measure_FrequencyOrPeriod */
    *measureValue1 = frequency ? 1 / (high + low) : high;
    *measureValue2 = frequency ? high + low : low;
    return 0;
}

int TELTEZO_CI_ReadCountValues(void *hDevice, uint32_t channel, uint32_t *countValues, uint32_t dataLength, int timeOut, uint64_t *actualReadLength)
{
    for (uint32_t i = 0; i < dataLength; i++)
        countValues[i] = next_count(channel);
    *actualReadLength = dataLength;
    return 0;
}

int TELTEZO_CI_ReadMeasureValues(void *hDevice, uint32_t channel, double *measureValues1, double *measureValues2, uint32_t dataLength, int timeOut, uint64_t *actualReadLength)
{
    for (uint32_t i = 0; i < dataLength; i++)
        TELTEZO_CI_ReadSingleMeasureValue(hDevice, channel, &measureValues1[i], &measureValues2[i], timeOut);
    *actualReadLength = dataLength;
    return 0;
}

int TELTEZO_CI_Start(void *hDevice, uint32_t channel) { ci_read[channel % COUNTERS] = 0; return 0; }
int TELTEZO_CI_Stop(void *hDevice, uint32_t channel) { return 0; }

int TELTEZO_CI_CheckBufferStatus(void *hDevice, uint32_t channel, uint64_t *avaliableSamples, uint64_t *transferedSamples, int *overrun)
{
    *avaliableSamples = *transferedSamples = ci_samples[channel % COUNTERS];
    *overrun = 0;
    return 0;
}

int TELTEZO_CI_SetStartTriggerType(void *hDevice, uint32_t channel, int triggerType) { return 0; }
int TELTEZO_CI_SetDigitalStartTrigger(void *hDevice, uint32_t channel, int triggerSource, int triggerEdge) { return 0; }
int TELTEZO_CI_SendSoftTrigger(void *hDevice, uint32_t channel) { return 0; }

int TELTEZO_CI_SetTimeBase(void *hDevice, uint32_t channel, int timeBase, double externalTimebaseFre, double *actualTimebaseFre)
{
    *actualTimebaseFre = externalTimebaseFre;
    return 0;
}

/* CO: a sample is three words, high ticks, low ticks and pulse count */
int TELTEZO_CO_EnableChannel(void *hDevice, uint32_t channel) { return 0; }

int TELTEZO_CO_SetCounterParament(void *hDevice, uint32_t channel, int pulseCount, int idleState, double delay)
{
    co_pulse_count[channel % COUNTERS] = pulseCount;
    return 0;
}

int TELTEZO_CO_SetSourceTerminal(void *hDevice, uint32_t channel, int terminal) { return 0; }
int TELTEZO_CO_SetOutTerminal(void *hDevice, uint32_t channel, int terminal) { return 0; }
int TELTEZO_CO_SetMode(void *hDevice, uint32_t channel, int mode) { return 0; }
int TELTEZO_CO_SetSamplesToUpdate(void *hDevice, uint32_t channel, uint32_t samplesToUpdate) { return 0; }
int TELTEZO_CO_SetFrequency(void *hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks) { co_ticks[channel % COUNTERS] = (double)highTicks + lowTicks; return 0; }
int TELTEZO_CO_SetFrequencyOnFly(void *hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks) { return 0; }

int TELTEZO_CO_Start(void *hDevice, uint32_t channel)
{
    co_t0[channel % COUNTERS] = now();
    if (co_pulse_count[channel % COUNTERS] > 0)
        co_pulses[channel % COUNTERS] = co_pulse_count[channel % COUNTERS];
    return 0;
}

int TELTEZO_CO_Stop(void *hDevice, uint32_t channel)
{
    co_samples[channel % COUNTERS] = co_pulses[channel % COUNTERS] = 0;
    return 0;
}

int TELTEZO_CO_WriteData(void *hDevice, uint32_t channel, uint32_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualWriteLength)
{
    for (uint32_t i = 0; i < dataLength; i++)
        co_pulses[channel % COUNTERS] += dataBuffer[i * 3 + 2];
    co_samples[channel % COUNTERS] += dataLength;
    *actualWriteLength = dataLength;
    return 0;
}

int TELTEZO_CO_CheckBufferStatus(void *hDevice, uint32_t channel, uint32_t *avaliableSamples, uint64_t *transferedSamples, int *underflow)
{
    *avaliableSamples = 16000000;
    *transferedSamples = co_samples[channel % COUNTERS];
    *underflow = 0;
    return 0;
}

int TELTEZO_CO_CheckCounterStatus(void *hDevice, uint32_t channel, uint32_t *pulseTransfered, int *underflow)
{
    *pulseTransfered = co_pulses[channel % COUNTERS];
    *underflow = 1;
    return 0;
}

/* a single-point train of n pulses is done n periods after Start; written groups are done at once */
int TELTEZO_CO_WaitUntilDone(void *hDevice, uint32_t channel, int *done)
{
    uint32_t c = channel % COUNTERS;
    *done = co_pulse_count[c] <= 0 || now() - co_t0[c] >= co_pulse_count[c] * co_ticks[c] / co_timebase[c];
    return 0;
}

int TELTEZO_CO_SetTimeBase(void *hDevice, uint32_t channel, int timeBase, double externalTimebaseFre, double *actualTimebaseFre)
{
    co_timebase[channel % COUNTERS] = *actualTimebaseFre = externalTimebaseFre;
    return 0;
}

int TELTEZO_CO_SetStartTriggerType(void *hDevice, uint32_t channel, int triggerType) { return 0; }
int TELTEZO_CO_SetDigitalStartTrigger(void *hDevice, uint32_t channel, int triggerSource, int triggerEdge) { return 0; }
int TELTEZO_CO_SendSoftTrigger(void *hDevice, uint32_t channel) { return 0; }
