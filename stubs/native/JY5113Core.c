/* Stand-in for the 5113 multifunction card library JY5113Core.dll (003 VALDERIX): open, identity, AI (finite,
   continuous, single point, raw for record), AO, DI, DO, four counters (CI counting and measurement, CO pulses),
   PFI filter and routing. One board, slot 0, answers an open. AI reads fill the caller's buffer, interleaved by
   scan, with a wave computed from the sample index and the channel (see wave): volts on each channel's range,
   raw codes as that fraction of 32767. A finite or continuous AI run gets its samples at the set rate since Start,
   a finite one up to its samples to acquire (a read waits for them, up to its timeout). AO and DO writes are kept;
   DI reads give back what DO last wrote. Counter k sees a (k + 1) kHz input with 25 % duty: each count sample adds k + 1 edges (counting down when asked), and
   measurements return its frequency and period, or its high and low times. A CO run reports every pulse it was
   given as sent; a single-point train of n pulses reports done once n periods have passed since Start. Every
   call succeeds but an AI Start while its run is going, and every other task reports done. */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

static struct
{
    int nch, ch[64], mode, running;
    double lo[64], hi[64], rate, t0;
    uint64_t samples, index;
} ai = { .rate = 1000 };

static struct
{
    int nch;
    uint16_t last[4];
    double volts[4];
    uint64_t written;
} ao;

static struct
{
    int nlines, lines[17];
    uint16_t state;
    uint64_t samples, index;
} dio;

static struct
{
    int type, init, dir;
    uint32_t samples;
    uint64_t index;
} ci[4];

static struct
{
    int pulses;
    uint64_t samples, written;
    double ticks, timebase, t0;
} co[4];

/* fraction of full scale: 1/4 full scale sine of period 100 samples, offset by channel * 1/128 full scale */
static double wave(uint64_t n, int channel)
{
    return 0.25 * sin(2 * M_PI * (double)(n % 100) / 100.0) + channel / 128.0;
}

static double volts(uint64_t n, int i)
{
    return wave(n, ai.ch[i]) * (ai.hi[i] - ai.lo[i]) / 2 + (ai.hi[i] + ai.lo[i]) / 2;
}

int VALDERIX_Open(int slotNumber, void **hDevice)
{
    if (slotNumber != 0)
        return -1;
    *hDevice = (void *)0x5113;
    return 0;
}

int VALDERIX_OpenByName(const char *slotNumber, void **hDevice) { return VALDERIX_Open(0, hDevice); }
int VALDERIX_Close(void *hDevice) { return 0; }
int VALDERIX_SignalRouting(void *hDevice, int sourceSignal, int terminal) { return 0; }
int VALDERIX_DisconnectSignalRouting(void *hDevice, int terminal) { return 0; }
int VALDERIX_SetDeviceReferenceClock(void *hDevice, int clkSource) { return 0; }
int VALDERIX_SetDeviceStatusLed(void *hDevice, int enable, uint32_t frequency) { return 0; }
int VALDERIX_UpdateCalibrationInfo(void *hDevice) { return 0; }

int VALDERIX_GetDeviceID(void *hDevice, int *deviceID)
{
    *deviceID = 0x5113;
    return 0;
}

int VALDERIX_GetDeviceSerialNumber(void *hDevice, uint8_t *serialNumber, int length)
{
    strncpy((char *)serialNumber, "5113000001", length);
    return 0;
}

int VALDERIX_SetPFIFilter(void *hDevice, int line, int filterEnabled, int minPulseWidth, int *actualMinPulseWidth)
{
    *actualMinPulseWidth = minPulseWidth;
    return 0;
}

/* ---- AI ---- */
int VALDERIX_AI_EnableChannel(void *hDevice, uint32_t channelCount, const char *channels, double *lowRegion, double *highRegion, int terminal, int bandwidth)
{
    ai.nch = channelCount > 64 ? 64 : channelCount;
    for (int i = 0; i < ai.nch; i++)
    {
        ai.ch[i] = (uint8_t)channels[i];
        ai.lo[i] = lowRegion[i];
        ai.hi[i] = highRegion[i];
    }
    return 0;
}

int VALDERIX_AI_SetSampleRate(void *hDevice, double sampleRate, double *actualSampleRate)
{
    ai.rate = sampleRate;
    *actualSampleRate = sampleRate;
    return 0;
}

int VALDERIX_AI_SetScanRate(void *hDevice, double scanRate, double *actualScanRate)
{
    *actualScanRate = scanRate;
    return 0;
}

int VALDERIX_AI_SetMode(void *hDevice, uint32_t mode)
{
    ai.mode = mode;
    return 0;
}

int VALDERIX_AI_SetSamplesToAcquire(void *hDevice, uint32_t sampleToAcquire)
{
    ai.samples = sampleToAcquire;
    return 0;
}

int VALDERIX_AI_SetSampleClock(void *hDevice, int clockSource, int externalClockTerminal, double expectedRate) { return 0; }
int VALDERIX_AI_SetStartTriggerType(void *hDevice, int triggerTyp) { return 0; }
int VALDERIX_AI_SetDigitalStartTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int VALDERIX_AI_SetAnalogWindowStartTrigger(void *hDevice, uint32_t triggerSource, int triggerCondition, double highThreshold, double lowThreshold) { return 0; }
int VALDERIX_AI_SetAnalogEdgeStartTrigger(void *hDevice, uint32_t triggerSource, int triggerCondition, double threshold) { return 0; }
int VALDERIX_AI_SetAnalogHysteresisStartTrigger(void *hDevice, uint32_t triggerSource, int triggerCondition, double highThreshold, double lowThreshold) { return 0; }
int VALDERIX_AI_SetReferenceTriggerType(void *hDevice, int triggerTyp) { return 0; }
int VALDERIX_AI_SetDigitalReferenceTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int VALDERIX_AI_SetAnalogWindowReferenceTrigger(void *hDevice, uint32_t triggerSource, int triggerCondition, double highThreshold, double lowThreshold) { return 0; }
int VALDERIX_AI_SetAnalogEdgeReferenceTrigger(void *hDevice, uint32_t triggerSource, int triggerCondition, double threshold) { return 0; }
int VALDERIX_AI_SetAnalogHysteresisReferenceTrigger(void *hDevice, uint32_t triggerSource, int triggerCondition, double highThreshold, double lowThreshold) { return 0; }
int VALDERIX_AI_SetPreTriggerSamples(void *hDevice, uint32_t preTriggerSamples) { return 0; }
int VALDERIX_AI_SetReTriggerCount(void *hDevice, uint64_t reTriggerCount) { return 0; }
int VALDERIX_AI_SetDSMode(void *hDevice, uint8_t enable) { return 0; }
int VALDERIX_AI_SendSoftTrigger(void *hDevice, int triggerMode) { return 0; }
int VALDERIX_DisableAICalibration(void *hDevice, int DisableCalibration) { return 0; }
int VALDERIX_AI_Stop(void *hDevice) { ai.running = 0; return 0; }

#define PACE_T0 ai.t0
#define PACE_RATE ai.rate
#define PACE_FINITE (ai.mode == 0)
#define PACE_SAMPLES ai.samples
#define PACE_WAITS (ai.mode == 0 || ai.mode == 1)
#include "pace.h"

int VALDERIX_AI_Start(void *hDevice)
{
    if (ai.running)
        return -10008;
    ai.running = 1;
    ai.index = 0;
    ai.t0 = now();
    return 0;
}

/* available: the samples per channel produced since Start and not read */
int VALDERIX_AI_CheckBufferStatus(void *hDevice, uint64_t *avaliableSamples, uint64_t *transferedSamples, int *overrun)
{
    *avaliableSamples = produced() > ai.index ? produced() - ai.index : 0;
    *transferedSamples = ai.index;
    *overrun = 0;
    return 0;
}

/* dataLength: samples per channel */
int VALDERIX_AI_ReadData(void *hDevice, double *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    wait_produced(ai.index + dataLength, timeOut);
    for (uint32_t s = 0; s < dataLength; s++)
        for (int i = 0; i < ai.nch; i++)
            dataBuffer[s * ai.nch + i] = volts(ai.index + s, i);
    ai.index += dataLength;
    *actualReadLength = dataLength;
    return 0;
}

int VALDERIX_AI_ReadRawData(void *hDevice, int16_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    wait_produced(ai.index + dataLength, timeOut);
    for (uint32_t s = 0; s < dataLength; s++)
        for (int i = 0; i < ai.nch; i++)
            dataBuffer[s * ai.nch + i] = (int16_t)lround(wave(ai.index + s, ai.ch[i]) * 32767.0);
    ai.index += dataLength;
    *actualReadLength = dataLength;
    return 0;
}

/* channelID -1: one value per enabled channel, in their order */
int VALDERIX_AI_ReadSinglePoint(void *hDevice, double *dataBuffer, int channelID)
{
    for (int i = 0, k = 0; i < ai.nch; i++)
        if (channelID == -1 || ai.ch[i] == channelID)
            dataBuffer[k++] = volts(ai.index, i);
    ai.index++;
    return 0;
}

/* ---- AO ---- */
int VALDERIX_AO_EnableChannel(void *hDevice, uint32_t channelCount, const char *channels)
{
    ao.nch = channelCount > 4 ? 4 : channelCount;
    return 0;
}

int VALDERIX_AO_SetUpdateRate(void *hDevice, double updateRate, double *actualUpdateRate)
{
    *actualUpdateRate = updateRate;
    return 0;
}

int VALDERIX_AO_SetSampleClock(void *hDevice, int clockSource, int externalClockTerminal, double expectedRate) { return 0; }
int VALDERIX_AO_SetMode(void *hDevice, uint32_t mode) { return 0; }
int VALDERIX_AO_SetSamplesToUpdate(void *hDevice, uint32_t sampleToUpdate) { return 0; }
int VALDERIX_AO_SetStartTriggerType(void *hDevice, int triggerType) { return 0; }
int VALDERIX_AO_SetDigitalStartTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int VALDERIX_AO_SetOutputCompleteState(void *hDevice, int state) { return 0; }
int VALDERIX_DisableAOCalibration(void *hDevice, int DisableCalibration) { return 0; }
int VALDERIX_AO_SendSoftTrigger(void *hDevice) { return 0; }
int VALDERIX_AO_Start(void *hDevice) { return 0; }

int VALDERIX_AO_Stop(void *hDevice)
{
    ao.written = 0;
    return 0;
}

/* channel -1: one code per enabled channel, in their order */
int VALDERIX_AO_WriteRawSinglePoint(void *hDevice, uint16_t *writeValue, int channel)
{
    for (int i = 0; i < (channel == -1 ? ao.nch : 1); i++)
        ao.last[channel == -1 ? i : channel % 4] = writeValue[i];
    return 0;
}

int VALDERIX_AO_WriteSinglePoint(void *hDevice, double *writeValue, int channel)
{
    for (int i = 0; i < (channel == -1 ? ao.nch : 1); i++)
        ao.volts[channel == -1 ? i : channel % 4] = writeValue[i];
    return 0;
}

/* dataLength: values of all channels, interleaved; the last codes written are kept */
int VALDERIX_AO_WriteRawData(void *hDevice, uint16_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    uint32_t n = dataLength < 4 ? dataLength : 4;
    memcpy(ao.last, dataBuffer + dataLength - n, n * sizeof(uint16_t));
    ao.written += dataLength;
    *actualReadLength = dataLength;
    return 0;
}

int VALDERIX_AO_WriteData(void *hDevice, double *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    uint32_t n = dataLength < 4 ? dataLength : 4;
    memcpy(ao.volts, dataBuffer + dataLength - n, n * sizeof(double));
    ao.written += dataLength;
    *actualReadLength = dataLength;
    return 0;
}

/* everything written counts as sent (samples per channel); the whole buffer is free again */
int VALDERIX_AO_CheckBufferStatus(void *hDevice, uint32_t *availableSamples, uint64_t *transferedSamples, int *overrun)
{
    *availableSamples = ao.nch > 0 ? 33554432 / ao.nch : 0;
    *transferedSamples = ao.nch > 0 ? ao.written / ao.nch : 0;
    *overrun = 0;
    return 0;
}

int VALDERIX_AO_WaitUntilDone(void *hDevice, int *done, int timeOut)
{
    *done = 1;
    return 0;
}

/* ---- DI / DO: line n is bit n of the DO state ---- */
int VALDERIX_DO_AddLines(void *hDevice, const int *line, uint32_t LineNum)
{
    dio.nlines = LineNum > 17 ? 17 : LineNum;
    memcpy(dio.lines, line, dio.nlines * sizeof(int));
    return 0;
}

/* writeValues: one level per added line, in their order; lineID -1 writes them all, else only that line */
int VALDERIX_DO_WriteSinglePoint(void *hDevice, uint8_t *writeValues, int lineID)
{
    for (int p = 0; p < dio.nlines; p++)
        if (lineID == -1 || dio.lines[p] == lineID)
            dio.state = writeValues[p] ? dio.state | (1u << dio.lines[p]) : dio.state & ~(1u << dio.lines[p]);
    return 0;
}

int VALDERIX_DO_WriteData(void *hDevice, uint16_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    if (dataLength > 0)
        dio.state = dataBuffer[dataLength - 1];
    *actualReadLength = dataLength;
    return 0;
}

int VALDERIX_DO_SetUpdateRate(void *hDevice, double updateRate, double *actualUpdateRate)
{
    *actualUpdateRate = updateRate;
    return 0;
}

int VALDERIX_DO_CheckBufferStatus(void *hDevice, uint32_t *availableSamples, uint64_t *transferedSamples, int *overrun)
{
    *availableSamples = 0x02000000;
    *transferedSamples = 0;
    *overrun = 0;
    return 0;
}

int VALDERIX_DO_WaitUntilDone(void *hDevice, int *done, int timeOut)
{
    *done = 1;
    return 0;
}

int VALDERIX_DO_SetSampleClock(void *hDevice, int clockSource, int externalClockTerminal, double expectedRate) { return 0; }
int VALDERIX_DO_Start(void *hDevice) { return 0; }
int VALDERIX_DO_Stop(void *hDevice) { return 0; }
int VALDERIX_DO_SetMode(void *hDevice, int mode) { return 0; }
int VALDERIX_DO_SetSamplesToUpdate(void *hDevice, int samplesToUpdate) { return 0; }
int VALDERIX_DO_SetStartTriggerType(void *hDevice, int triggerType) { return 0; }
int VALDERIX_DO_SetDigitalStartTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int VALDERIX_DO_SendSoftTrigger(void *hDevice) { return 0; }
int VALDERIX_DO_SetOutputCompleteState(void *hDevice, int state) { return 0; }

/* portID -1: one byte per line 0-15 */
int VALDERIX_DI_ReadSinglePoint(void *hDevice, uint8_t *readValue, int portID)
{
    for (int n = 0; n < (portID == -1 ? 16 : 1); n++)
        readValue[n] = (dio.state >> (portID == -1 ? n : portID)) & 1;
    return 0;
}

int VALDERIX_DI_ReadData(void *hDevice, uint16_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    for (uint32_t s = 0; s < dataLength; s++)
        dataBuffer[s] = dio.state;
    dio.index += dataLength;
    *actualReadLength = dataLength;
    return 0;
}

int VALDERIX_DI_SetSamplesToAcquire(void *hDevice, int samplesToAcquire)
{
    dio.samples = samplesToAcquire;
    return 0;
}

int VALDERIX_DI_Start(void *hDevice)
{
    dio.index = 0;
    return 0;
}

int VALDERIX_DI_CheckBufferStatus(void *hDevice, uint64_t *avaliableSamples, uint64_t *transferedSamples, int *overrun)
{
    *avaliableSamples = dio.samples > dio.index ? dio.samples - dio.index : 0;
    *transferedSamples = dio.index;
    *overrun = 0;
    return 0;
}

int VALDERIX_DI_SetSampleRate(void *hDevice, double sampleRate, double *actualSampleRate)
{
    *actualSampleRate = sampleRate;
    return 0;
}

int VALDERIX_DI_AddLines(void *hDevice, const int *line, uint32_t lineNum) { return 0; }
int VALDERIX_DI_SetSampleClock(void *hDevice, int clockSource, int externalClockTerminal, double expectedRate) { return 0; }
int VALDERIX_DI_Stop(void *hDevice) { return 0; }
int VALDERIX_DI_SetMode(void *hDevice, int mode) { return 0; }
int VALDERIX_DI_SetStartTriggerType(void *hDevice, int triggerType) { return 0; }
int VALDERIX_DI_SetDigitalStartTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int VALDERIX_DI_SetReferenceTriggerType(void *hDevice, int triggerTyp) { return 0; }
int VALDERIX_DI_SetDigitalReferenceTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int VALDERIX_DI_SendSoftTrigger(void *hDevice, int triggerMode) { return 0; }
int VALDERIX_DI_SetPreTriggerSamples(void *hDevice, uint32_t preTriggerSamples) { return 0; }

/* ---- CI: counter k sees a (k + 1) kHz input, high a quarter of each period ---- */
static uint32_t count(uint32_t channel)
{
    uint32_t edges = (uint32_t)(++ci[channel].index * (channel + 1));
    return ci[channel].dir == 1 ? (uint32_t)ci[channel].init - edges : (uint32_t)ci[channel].init + edges;
}

/* type 1 (frequency/period): frequency and period; pulse, semi-period, edge separation: high and low time */
static void measure(uint32_t channel, double *value1, double *value2)
{
    double f = (channel + 1) * 1000.0;
    *value1 = ci[channel].type == 1 ? f : 0.25 / f;
    *value2 = ci[channel].type == 1 ? 1 / f : 0.75 / f;
    ci[channel].index++;
}

int VALDERIX_CI_SetCounterType(void *hDevice, uint32_t channel, int type)
{
    ci[channel % 4].type = type;
    return 0;
}

int VALDERIX_CI_SetCounterParament(void *hDevice, uint32_t channel, int initCount, int countDirection)
{
    ci[channel % 4].init = initCount;
    ci[channel % 4].dir = countDirection;
    return 0;
}

int VALDERIX_CI_SetSamplesToAcquire(void *hDevice, uint32_t channel, uint32_t samplesToAcquire)
{
    ci[channel % 4].samples = samplesToAcquire;
    return 0;
}

int VALDERIX_CI_Start(void *hDevice, uint32_t channel)
{
    ci[channel % 4].index = 0;
    return 0;
}

int VALDERIX_CI_ReadSingleCountValue(void *hDevice, uint32_t channel, uint32_t *countValue)
{
    *countValue = count(channel % 4);
    return 0;
}

int VALDERIX_CI_ReadCountValues(void *hDevice, uint32_t channel, uint32_t *countValues, uint32_t dataLength, int timeOut, uint64_t *actualReadLength)
{
    for (uint32_t s = 0; s < dataLength; s++)
        countValues[s] = count(channel % 4);
    *actualReadLength = dataLength;
    return 0;
}

int VALDERIX_CI_ReadSingleMeasureValue(void *hDevice, uint32_t channel, double *measureValue1, double *measureValue2, int timeOut)
{
    measure(channel % 4, measureValue1, measureValue2);
    return 0;
}

int VALDERIX_CI_ReadMeasureValues(void *hDevice, uint32_t channel, double *measureValues1, double *measureValues2, uint32_t dataLength, int timeOut, uint64_t *actualReadLength)
{
    for (uint32_t s = 0; s < dataLength; s++)
        measure(channel % 4, measureValues1 + s, measureValues2 + s);
    *actualReadLength = dataLength;
    return 0;
}

int VALDERIX_CI_CheckBufferStatus(void *hDevice, uint32_t channel, uint64_t *avaliableSamples, uint64_t *transferedSamples, int *overrun)
{
    *avaliableSamples = ci[channel % 4].samples;
    *transferedSamples = ci[channel % 4].index;
    *overrun = 0;
    return 0;
}

int VALDERIX_CI_SetTimeBase(void *hDevice, uint32_t channel, int timeBase, double externalTimebaseFre, double *actualTimebaseFre)
{
    *actualTimebaseFre = externalTimebaseFre;
    return 0;
}

int VALDERIX_CI_EnableChannel(void *hDevice, uint32_t channel) { return 0; }
int VALDERIX_CI_SetSourceTerminal(void *hDevice, uint32_t channel, int sourceTerminal) { return 0; }
int VALDERIX_CI_SetGateTerminal(void *hDevice, uint32_t channel, int gateTerminal) { return 0; }
int VALDERIX_CI_SetAuxTerminal(void *hDevice, uint32_t channel, int AUXTerminal) { return 0; }
int VALDERIX_CI_SetOutTerminal(void *hDevice, uint32_t channel, int OUTTerminal) { return 0; }
int VALDERIX_CI_SetEdgeCountEvent(void *hDevice, uint32_t channel, int idleState, uint32_t threshold) { return 0; }
int VALDERIX_CI_SetPauseTriggerLevel(void *hDevice, uint32_t channel, int enable, int pauseTriggerActiveLevel) { return 0; }
int VALDERIX_CI_SetValueReturnMode(void *hDevice, uint32_t channel, int Mode) { return 0; }
int VALDERIX_CI_SetMode(void *hDevice, uint32_t channel, int mode) { return 0; }
int VALDERIX_CI_SetSignalReverse(void *hDevice, uint32_t channel, int SignalReverse) { return 0; }
int VALDERIX_CI_SetStartingEdge(void *hDevice, uint32_t channel, int StartingEdge) { return 0; }
int VALDERIX_CI_SetFirstSampleClock(void *hDevice, uint32_t channel, int ignore) { return 0; }
int VALDERIX_CI_SetZReloadEnabled(void *hDevice, uint32_t channel, int ZReloadEnabled) { return 0; }
int VALDERIX_CI_SetSampleClock(void *hDevice, uint32_t channel, int clockType, int externalTermninal, double rate) { return 0; }
int VALDERIX_CI_Stop(void *hDevice, uint32_t channel) { return 0; }
int VALDERIX_CI_SetStartTriggerType(void *hDevice, uint32_t channel, int triggerType) { return 0; }
int VALDERIX_CI_SetDigitalStartTrigger(void *hDevice, uint32_t channel, int triggerSource, int triggerEdge) { return 0; }
int VALDERIX_CI_SendSoftTrigger(void *hDevice, uint32_t channel) { return 0; }

/* ---- CO: every pulse given (single-point count or written groups) counts as sent ---- */
int VALDERIX_CO_SetCounterParament(void *hDevice, uint32_t channel, int pulseCount, int IdleState, double delay)
{
    co[channel % 4].pulses = pulseCount;
    return 0;
}

/* dataBuffer: low ticks, high ticks, count per sample */
int VALDERIX_CO_WriteData(void *hDevice, uint32_t channel, uint32_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualWriteLength)
{
    for (uint32_t s = 0; s < dataLength; s++)
        co[channel % 4].written += dataBuffer[s * 3 + 2];
    co[channel % 4].samples += dataLength;
    *actualWriteLength = dataLength;
    return 0;
}

int VALDERIX_CO_CheckBufferStatus(void *hDevice, uint32_t channel, uint32_t *avaliableSamples, uint64_t *transferedSamples, int *overrun)
{
    *avaliableSamples = 16000000;
    *transferedSamples = co[channel % 4].samples;
    *overrun = 0;
    return 0;
}

int VALDERIX_CO_CheckCounterStatus(void *hDevice, uint32_t channel, uint32_t *pulseTransfered, int *overrun)
{
    *pulseTransfered = (uint32_t)(co[channel % 4].pulses + co[channel % 4].written);
    *overrun = 0;
    return 0;
}

/* a single-point train of n pulses is done n periods after Start; written groups are done at once */
int VALDERIX_CO_WaitUntilDone(void *hDevice, uint32_t channel, int *done)
{
    *done = co[channel % 4].pulses <= 0 || now() - co[channel % 4].t0 >= co[channel % 4].pulses * co[channel % 4].ticks / co[channel % 4].timebase;
    return 0;
}

int VALDERIX_CO_Stop(void *hDevice, uint32_t channel)
{
    co[channel % 4].samples = co[channel % 4].written = 0;
    return 0;
}

int VALDERIX_CO_SetTimeBase(void *hDevice, uint32_t channel, int timeBase, double externalTimebaseFre, double *actualTimebaseFre)
{
    co[channel % 4].timebase = *actualTimebaseFre = externalTimebaseFre;
    return 0;
}

int VALDERIX_CO_EnableChannel(void *hDevice, uint32_t channel) { return 0; }
int VALDERIX_CO_SetSourceTerminal(void *hDevice, uint32_t channel, int sourceTerminal) { return 0; }
int VALDERIX_CO_SetGateTerminal(void *hDevice, uint32_t channel, int gateTerminal) { return 0; }
int VALDERIX_CO_SetOutTerminal(void *hDevice, uint32_t channel, int OUTTerminal) { return 0; }
int VALDERIX_CO_SetPauseTriggerLevel(void *hDevice, uint32_t channel, int enable, int pauseTriggerActiveLevel) { return 0; }
int VALDERIX_CO_SetMode(void *hDevice, uint32_t channel, int mode) { return 0; }
int VALDERIX_CO_SetSamplesToUpdate(void *hDevice, uint32_t channel, uint32_t samplesToUpdate) { return 0; }
int VALDERIX_CO_SetFrequency(void *hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks) { co[channel % 4].ticks = (double)highTicks + lowTicks; return 0; }
int VALDERIX_CO_SetFrequencyOnFly(void *hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks) { return 0; }
int VALDERIX_CO_Start(void *hDevice, uint32_t channel) { co[channel % 4].t0 = now(); return 0; }
int VALDERIX_CO_SetStartTriggerType(void *hDevice, uint32_t channel, int triggerType) { return 0; }
int VALDERIX_CO_SetDigitalStartTrigger(void *hDevice, uint32_t channel, int triggerSource, int triggerEdge) { return 0; }
int VALDERIX_CO_SendSoftTrigger(void *hDevice, uint32_t channel) { return 0; }
