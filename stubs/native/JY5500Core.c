/* Stand-in for the 5500-series multifunction card library JY5500Core.dll (007 ZALLENOR): one board, slot 0 (name "Board0"),
   device ID 0x5510, serial "5510000001"; every call succeeds but an AI Start while its run is going, and tasks
   report done.
   AI: channel c at sample k reads 0.1 * (c + 1) * sin(2 pi k / 100) volts; raw codes are volts / 10 * 2147483647.
   A finite or continuous run gets its samples at the sample rate since Start, a finite one up to its samples to
   acquire: a read waits (up to its timeout) until they are there.
   AO/CO writes are kept. CI: edge counts at sample k are initialCount + (k + 1) * (c + 1); measurements see a
   1000 * (c + 1) Hz signal (first value the frequency, second the period). DO levels are kept per port (6 ports of
   8 lines) and DI reads them back; buffered DI reads give back the last buffered DO write, else the levels packed
   8 bits a port. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define HANDLE ((intptr_t)0x5500)
#define DEVICE_ID 0x5510
#define PORTS 6
#define LINES 8

static struct {
    /* AI */
    int aiCount, aiMode, aiRunning;
    uint8_t aiIds[64];
    uint32_t aiSamples;
    double aiRate, aiT0;
    uint64_t aiIndex;
    /* AO */
    int aoCount;
    uint64_t aoWritten;
    void *aoData;
    double aoPoint[8];
    uint16_t aoRawPoint[8];
    /* CI / CO, by counter */
    int ciInit[8];
    uint32_t ciSamples[8];
    uint64_t ciIndex[8];
    int coPulses[8];
    uint64_t coWrittenPulses[8], coWrittenSamples[8];
    uint32_t *coData[8];
    /* DIO */
    uint8_t lines[PORTS][LINES];
    int32_t diPorts[PORTS], doPorts[PORTS];
    int diCount, doCount, diMode;
    int32_t diSamples;
    double diRate;
    uint64_t diIndex;
    uint32_t *doData;
    uint32_t doLen;
    uint64_t doWritten;
} board = { .aiRate = 10000, .aiSamples = 1000, .diRate = 10000, .diSamples = 1000 };

int ZALLENOR_Open(int slotNumber, intptr_t *hDevice)
{
    if (slotNumber != 0) {
        *hDevice = 0;
        return -10001;
    }
    *hDevice = HANDLE;
    return 0;
}

int ZALLENOR_OpenByName(const char *name, intptr_t *hDevice)
{
    return strcmp(name, "Board0") == 0 ? ZALLENOR_Open(0, hDevice) : (*hDevice = 0, -10001);
}

int ZALLENOR_Close(intptr_t hDevice) { return 0; }
int ZALLENOR_GetDeviceID(intptr_t hDevice, int32_t *deviceID) { *deviceID = DEVICE_ID; return 0; }

int ZALLENOR_GetDeviceSerialNumber(intptr_t hDevice, uint8_t *serialNumber, int32_t length)
{
    memset(serialNumber, 0, length);
    memcpy(serialNumber, "5510000001", length < 10 ? length : 10);
    return 0;
}

int ZALLENOR_SetDeviceStatusLed(intptr_t hDevice, int32_t enable, uint32_t frequency) { return 0; }
int ZALLENOR_SetDeviceReferenceClock(intptr_t hDevice, int32_t clkSource) { return 0; }
int ZALLENOR_SignalRouting(intptr_t hDevice, int32_t sourceSignal, int32_t terminal) { return 0; }
int ZALLENOR_DisconnectSignalRouting(intptr_t hDevice, int32_t terminal) { return 0; }

int ZALLENOR_SetPFIFilter(intptr_t hDevice, int32_t line, int32_t filterEnabled, int32_t minPulseWidth, int32_t *actualMinPulseWidth)
{
    *actualMinPulseWidth = minPulseWidth;
    return 0;
}

/* ---- AI ---- */
#define PACE_T0 board.aiT0
#define PACE_RATE board.aiRate
#define PACE_FINITE (board.aiMode == 0)
#define PACE_SAMPLES board.aiSamples
#define PACE_WAITS (board.aiMode == 0 || board.aiMode == 1)
#include "pace.h"

static double volts(uint64_t k, int channel)
{
    return 0.1 * (channel + 1) * sin(2 * M_PI * (double)(k % 100) / 100);
}

static int32_t code(double v)
{
    return (int32_t)lround(v / 10.0 * 2147483647.0);
}

int ZALLENOR_AI_EnableChannel(intptr_t hDevice, uint32_t channelCount, const uint8_t *channels, const double *lowRegion,
                              const double *highRegion, const int32_t *terminal)
{
    board.aiCount = channelCount > 64 ? 64 : (int)channelCount;
    memcpy(board.aiIds, channels, board.aiCount);
    return 0;
}

int ZALLENOR_AI_SetMode(intptr_t hDevice, uint32_t mode) { board.aiMode = (int)mode; return 0; }
int ZALLENOR_AI_SetSampleClock(intptr_t hDevice, int32_t clockSource, int32_t terminal, double expectedRate) { return 0; }

int ZALLENOR_AI_SetSampleRate(intptr_t hDevice, double sampleRate, double *actualSampleRate)
{
    board.aiRate = sampleRate;
    *actualSampleRate = sampleRate;
    return 0;
}

int ZALLENOR_AI_SetConvertRate(intptr_t hDevice, double scanRate, double *actualScanRate) { *actualScanRate = scanRate; return 0; }
int ZALLENOR_AI_SetSamplesToAcquire(intptr_t hDevice, uint32_t samples) { board.aiSamples = samples; return 0; }
int ZALLENOR_AI_SetReTriggerCount(intptr_t hDevice, uint64_t count) { return 0; }
int ZALLENOR_AI_SetPreTriggerSamples(intptr_t hDevice, uint32_t samples) { return 0; }
int ZALLENOR_AI_SetStartTriggerType(intptr_t hDevice, int32_t type) { return 0; }
int ZALLENOR_AI_SetReferenceTriggerType(intptr_t hDevice, int32_t type) { return 0; }
int ZALLENOR_AI_SetDigitalStartTrigger(intptr_t hDevice, int32_t source, int32_t edge) { return 0; }
int ZALLENOR_AI_SetDigitalReferenceTrigger(intptr_t hDevice, int32_t source, int32_t edge) { return 0; }
int ZALLENOR_AI_SetAnalogEdgeStartTrigger(intptr_t hDevice, uint32_t source, int32_t condition, double threshold) { return 0; }
int ZALLENOR_AI_SetAnalogEdgeReferenceTrigger(intptr_t hDevice, uint32_t source, int32_t condition, double threshold) { return 0; }
int ZALLENOR_AI_SetAnalogHysteresisStartTrigger(intptr_t hDevice, uint32_t source, int32_t condition, double high, double low) { return 0; }
int ZALLENOR_AI_SetAnalogHysteresisReferenceTrigger(intptr_t hDevice, uint32_t source, int32_t condition, double high, double low) { return 0; }
int ZALLENOR_AI_SetAnalogWindowStartTrigger(intptr_t hDevice, uint32_t source, int32_t condition, double high, double low) { return 0; }
int ZALLENOR_AI_SetAnalogWindowReferenceTrigger(intptr_t hDevice, uint32_t source, int32_t condition, double high, double low) { return 0; }
int ZALLENOR_AI_SetDSMode(intptr_t hDevice, int32_t enable, int32_t powerFrequency) { return 0; }
int ZALLENOR_DisableAICalibration(intptr_t hDevice, int32_t disable) { return 0; }
int ZALLENOR_AI_SendSoftTrigger(intptr_t hDevice, int32_t triggerMode) { return 0; }
int ZALLENOR_AI_Start(intptr_t hDevice) { if (board.aiRunning) return -10008; board.aiRunning = 1; board.aiIndex = 0; board.aiT0 = now(); return 0; }
int ZALLENOR_AI_Stop(intptr_t hDevice) { board.aiRunning = 0; return 0; }

/* What has been produced since Start and not read. */
int ZALLENOR_AI_CheckBufferStatusEx(intptr_t hDevice, uint64_t *available, uint64_t *transfered, int32_t *overrun)
{
    *available = produced() > board.aiIndex ? produced() - board.aiIndex : 0;
    *transfered = board.aiIndex;
    *overrun = 0;
    return 0;
}

/* Samples per channel; the buffer is channel-interleaved. */
int ZALLENOR_AI_ReadData(intptr_t hDevice, double *buffer, uint32_t length, int32_t timeout, uint32_t *actual)
{
    wait_produced(board.aiIndex + length, timeout);
    for (uint32_t j = 0; j < length; j++, board.aiIndex++)
        for (int i = 0; i < board.aiCount; i++)
            buffer[j * board.aiCount + i] = volts(board.aiIndex, board.aiIds[i]);
    *actual = length;
    return 0;
}

int ZALLENOR_AI_ReadRawData(intptr_t hDevice, int32_t *buffer, uint32_t length, int32_t timeout, uint32_t *actual)
{
    wait_produced(board.aiIndex + length, timeout);
    for (uint32_t j = 0; j < length; j++, board.aiIndex++)
        for (int i = 0; i < board.aiCount; i++)
            buffer[j * board.aiCount + i] = code(volts(board.aiIndex, board.aiIds[i]));
    *actual = length;
    return 0;
}

/* Channel -1: every enabled channel in order; else that channel. */
int ZALLENOR_AI_ReadSinglePoint(intptr_t hDevice, double *buffer, int32_t channelID)
{
    if (channelID >= 0)
        buffer[0] = volts(board.aiIndex, channelID);
    else
        for (int i = 0; i < board.aiCount; i++)
            buffer[i] = volts(board.aiIndex, board.aiIds[i]);
    board.aiIndex++;
    return 0;
}

int ZALLENOR_AI_ReadRawSinglePoint(intptr_t hDevice, uint32_t *buffer, int32_t channelID)
{
    if (channelID >= 0)
        buffer[0] = (uint32_t)code(volts(board.aiIndex, channelID));
    else
        for (int i = 0; i < board.aiCount; i++)
            buffer[i] = (uint32_t)code(volts(board.aiIndex, board.aiIds[i]));
    board.aiIndex++;
    return 0;
}

/* ---- AO ---- */
int ZALLENOR_AO_EnableChannel(intptr_t hDevice, uint32_t channelCount, const uint8_t *channels, const double *lowRegion, const double *highRegion)
{
    board.aoCount = (int)channelCount;
    return 0;
}

int ZALLENOR_AO_SetMode(intptr_t hDevice, uint32_t mode) { return 0; }
int ZALLENOR_AO_SetSampleClock(intptr_t hDevice, int32_t clockSource, int32_t terminal, double expectedRate) { return 0; }
int ZALLENOR_AO_SetUpdateRate(intptr_t hDevice, double updateRate, double *actualUpdateRate) { *actualUpdateRate = updateRate; return 0; }
int ZALLENOR_AO_SetSamplesToUpdate(intptr_t hDevice, uint32_t samples) { return 0; }
int ZALLENOR_AO_SetStartTriggerType(intptr_t hDevice, int32_t type) { return 0; }
int ZALLENOR_AO_SetDigitalStartTrigger(intptr_t hDevice, int32_t source, int32_t edge) { return 0; }
int ZALLENOR_AO_SetOutputCompleteState(intptr_t hDevice, int32_t state) { return 0; }
int ZALLENOR_DisableAOCalibration(intptr_t hDevice, int32_t disable) { return 0; }
int ZALLENOR_AO_SendSoftTrigger(intptr_t hDevice) { return 0; }
int ZALLENOR_AO_Start(intptr_t hDevice) { return 0; }
int ZALLENOR_AO_Stop(intptr_t hDevice) { board.aoWritten = 0; return 0; }
int ZALLENOR_AO_WaitUntilDone(intptr_t hDevice, int32_t *done, int32_t timeout) { *done = 1; return 0; }

/* Everything written counts as generated: the buffer is free again. */
int ZALLENOR_AO_CheckBufferStatusEx(intptr_t hDevice, uint32_t *available, uint64_t *transfered, int32_t *overrun)
{
    int count = board.aoCount > 0 ? board.aoCount : 1;
    *available = 0x2000000 / count;
    *transfered = board.aoWritten / count;
    *overrun = 0;
    return 0;
}

/* Lengths are values over all channels. */
static int ao_keep(const void *buffer, uint32_t length, size_t size, uint32_t *actual)
{
    board.aoData = realloc(board.aoData, length * size);
    memcpy(board.aoData, buffer, length * size);
    board.aoWritten += length;
    *actual = length;
    return 0;
}

int ZALLENOR_AO_WriteData(intptr_t hDevice, const double *buffer, uint32_t length, int32_t timeout, uint32_t *actual)
{
    return ao_keep(buffer, length, sizeof(double), actual);
}

int ZALLENOR_AO_WriteRawData(intptr_t hDevice, const uint16_t *buffer, uint32_t length, int32_t timeout, uint32_t *actual)
{
    return ao_keep(buffer, length, sizeof(uint16_t), actual);
}

/* Channel -1: one value per enabled channel; else that channel. */
int ZALLENOR_AO_WriteSinglePoint(intptr_t hDevice, const double *values, int32_t channel)
{
    if (channel >= 0)
        board.aoPoint[channel & 7] = values[0];
    else
        for (int i = 0; i < board.aoCount && i < 8; i++)
            board.aoPoint[i] = values[i];
    return 0;
}

int ZALLENOR_AO_WriteRawSinglePoint(intptr_t hDevice, const uint16_t *values, int32_t channel)
{
    if (channel >= 0)
        board.aoRawPoint[channel & 7] = values[0];
    else
        for (int i = 0; i < board.aoCount && i < 8; i++)
            board.aoRawPoint[i] = values[i];
    return 0;
}

/* ---- CI ---- */
static double ci_frequency(uint32_t channel)
{
    return 1000.0 * ((channel & 7) + 1);
}

int ZALLENOR_CI_EnableChannel(intptr_t hDevice, uint32_t channel) { return 0; }
int ZALLENOR_CI_SetSourceTerminal(intptr_t hDevice, uint32_t channel, int32_t terminal) { return 0; }
int ZALLENOR_CI_SetGateTerminal(intptr_t hDevice, uint32_t channel, int32_t terminal) { return 0; }
int ZALLENOR_CI_SetAuxTerminal(intptr_t hDevice, uint32_t channel, int32_t terminal) { return 0; }
int ZALLENOR_CI_SetOutTerminal(intptr_t hDevice, uint32_t channel, int32_t terminal) { return 0; }
int ZALLENOR_CI_SetCounterType(intptr_t hDevice, uint32_t channel, int32_t type) { return 0; }
int ZALLENOR_CI_SetSignalReverse(intptr_t hDevice, uint32_t channel, int32_t reverse) { return 0; }
int ZALLENOR_CI_SetZReloadEnabled(intptr_t hDevice, uint32_t channel, int32_t enabled) { return 0; }
int ZALLENOR_CI_SetCounterParament(intptr_t hDevice, uint32_t channel, int32_t initCount, int32_t direction) { board.ciInit[channel & 7] = initCount; return 0; }
int ZALLENOR_CI_SetPauseTriggerLevel(intptr_t hDevice, uint32_t channel, int32_t enable, int32_t level) { return 0; }
int ZALLENOR_CI_SetEdgeCountEvent(intptr_t hDevice, uint32_t channel, int32_t idleState, uint32_t threshold) { return 0; }
int ZALLENOR_CI_SetMode(intptr_t hDevice, uint32_t channel, int32_t mode) { return 0; }
int ZALLENOR_CI_SetTimeBase(intptr_t hDevice, uint32_t channel, int32_t timeBase) { return 0; }
int ZALLENOR_CI_SetSampleClock(intptr_t hDevice, uint32_t channel, int32_t clockType, int32_t terminal, double rate) { return 0; }
int ZALLENOR_CI_SetSamplesToAcquire(intptr_t hDevice, uint32_t channel, uint32_t samples) { board.ciSamples[channel & 7] = samples; return 0; }
int ZALLENOR_CI_SetStartTriggerType(intptr_t hDevice, uint32_t channel, int32_t type) { return 0; }
int ZALLENOR_CI_SetDigitalStartTrigger(intptr_t hDevice, uint32_t channel, int32_t source, int32_t edge) { return 0; }
int ZALLENOR_CI_SendSoftTrigger(intptr_t hDevice, uint32_t channel) { return 0; }
int ZALLENOR_CI_Start(intptr_t hDevice, uint32_t channel) { board.ciIndex[channel & 7] = 0; return 0; }
int ZALLENOR_CI_Stop(intptr_t hDevice, uint32_t channel) { return 0; }

int ZALLENOR_CI_CheckBufferStatusEx(intptr_t hDevice, uint32_t channel, uint64_t *available, uint64_t *transfered, int32_t *overrun)
{
    *available = board.ciSamples[channel & 7];
    *transfered = board.ciIndex[channel & 7];
    *overrun = 0;
    return 0;
}

static uint32_t ci_count(uint32_t channel)
{
    uint64_t k = board.ciIndex[channel & 7]++;
    return (uint32_t)(board.ciInit[channel & 7] + (k + 1) * ((channel & 7) + 1));
}

int ZALLENOR_CI_ReadCountValues(intptr_t hDevice, uint32_t channel, uint32_t *values, uint32_t length, int32_t timeout, uint64_t *actual)
{
    for (uint32_t j = 0; j < length; j++)
        values[j] = ci_count(channel);
    *actual = length;
    return 0;
}

int ZALLENOR_CI_ReadSingleCountValue(intptr_t hDevice, uint32_t channel, uint32_t *value)
{
    *value = ci_count(channel);
    return 0;
}

int ZALLENOR_CI_ReadMeasureValues(intptr_t hDevice, uint32_t channel, double *values1, double *values2, uint32_t length, int32_t timeout, uint64_t *actual)
{
    for (uint32_t j = 0; j < length; j++) {
        values1[j] = ci_frequency(channel);
        values2[j] = 1.0 / ci_frequency(channel);
    }
    board.ciIndex[channel & 7] += length;
    *actual = length;
    return 0;
}

int ZALLENOR_CI_ReadSingleMeasureValue(intptr_t hDevice, uint32_t channel, double *value1, double *value2, int32_t timeout)
{
    *value1 = ci_frequency(channel);
    *value2 = 1.0 / ci_frequency(channel);
    board.ciIndex[channel & 7]++;
    return 0;
}

/* ---- CO ---- */
int ZALLENOR_CO_EnableChannel(intptr_t hDevice, uint32_t channel) { return 0; }
int ZALLENOR_CO_SetOutTerminal(intptr_t hDevice, uint32_t channel, int32_t terminal) { return 0; }
int ZALLENOR_CO_SetMode(intptr_t hDevice, uint32_t channel, int32_t mode) { return 0; }
int ZALLENOR_CO_SetTimeBase(intptr_t hDevice, uint32_t channel, int32_t timeBase) { return 0; }
int ZALLENOR_CO_SetStartTriggerType(intptr_t hDevice, uint32_t channel, int32_t type) { return 0; }
int ZALLENOR_CO_SetDigitalStartTrigger(intptr_t hDevice, uint32_t channel, int32_t source, int32_t edge) { return 0; }
int ZALLENOR_CO_SetFrequency(intptr_t hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks) { return 0; }
int ZALLENOR_CO_SetFrequencyOnFly(intptr_t hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks) { return 0; }
int ZALLENOR_CO_SetSamplesToUpdate(intptr_t hDevice, uint32_t channel, uint32_t samples) { return 0; }
int ZALLENOR_CO_SetCounterParament(intptr_t hDevice, uint32_t channel, int32_t pulseCount, int32_t idleState, double delay) { board.coPulses[channel & 7] = pulseCount; return 0; }
int ZALLENOR_CO_SendSoftTrigger(intptr_t hDevice, uint32_t channel) { return 0; }
int ZALLENOR_CO_Start(intptr_t hDevice, uint32_t channel) { return 0; }

int ZALLENOR_CO_Stop(intptr_t hDevice, uint32_t channel)
{
    board.coWrittenPulses[channel & 7] = board.coWrittenSamples[channel & 7] = 0;
    return 0;
}

int ZALLENOR_CO_WaitUntilDone(intptr_t hDevice, uint32_t channel, int32_t *done) { *done = 1; return 0; }

/* Groups of three words: high ticks, low ticks, pulse count. */
int ZALLENOR_CO_WriteData(intptr_t hDevice, uint32_t channel, const uint32_t *data, uint32_t length, int32_t timeout, uint32_t *actual)
{
    board.coData[channel & 7] = realloc(board.coData[channel & 7], length * 3 * sizeof(uint32_t));
    memcpy(board.coData[channel & 7], data, length * 3 * sizeof(uint32_t));
    for (uint32_t i = 0; i < length; i++)
        board.coWrittenPulses[channel & 7] += data[i * 3 + 2];
    board.coWrittenSamples[channel & 7] += length;
    *actual = length;
    return 0;
}

int ZALLENOR_CO_CheckBufferStatusEx(intptr_t hDevice, uint32_t channel, uint32_t *available, uint64_t *transfered, int32_t *underflow)
{
    *available = 16000000;
    *transfered = board.coWrittenSamples[channel & 7];
    *underflow = 0;
    return 0;
}

/* Single mode: the pulse count given; buffered modes: every pulse written. */
int ZALLENOR_CO_CheckCounterStatus(intptr_t hDevice, uint32_t channel, uint32_t *pulses, int32_t *underflow)
{
    int count = board.coPulses[channel & 7];
    *pulses = count > 0 ? (uint32_t)count : (uint32_t)board.coWrittenPulses[channel & 7];
    *underflow = 0;
    return 0;
}

/* ---- DI / DO ---- */
static void add_ports(int32_t *dest, int *count, const int32_t *ports, uint32_t portNum)
{
    *count = portNum > PORTS ? PORTS : (int)portNum;
    memcpy(dest, ports, *count * sizeof(int32_t));
}

/* The levels of ports 0-3, 8 bits a port, one bit a line. */
static uint32_t packed_levels(void)
{
    uint32_t v = 0;
    for (int p = 0; p < 4; p++)
        for (int l = 0; l < LINES; l++)
            v |= (uint32_t)(board.lines[p][l] & 1) << (p * 8 + l);
    return v;
}

int ZALLENOR_DI_AddLines(intptr_t hDevice, const int32_t *ports, uint32_t portNum) { add_ports(board.diPorts, &board.diCount, ports, portNum); return 0; }
int ZALLENOR_DI_SetMode(intptr_t hDevice, int32_t mode) { board.diMode = mode; return 0; }
int ZALLENOR_DI_SetSampleClock(intptr_t hDevice, int32_t clockSource, int32_t terminal, double expectedRate) { return 0; }

int ZALLENOR_DI_SetSampleRate(intptr_t hDevice, double sampleRate, double *actualSampleRate)
{
    board.diRate = sampleRate;
    *actualSampleRate = sampleRate;
    return 0;
}

int ZALLENOR_DI_SetSamplesToAcquire(intptr_t hDevice, int32_t samples) { board.diSamples = samples; return 0; }
int ZALLENOR_DI_SetPreTriggerSamples(intptr_t hDevice, uint32_t samples) { return 0; }
int ZALLENOR_DI_SetStartTriggerType(intptr_t hDevice, int32_t type) { return 0; }
int ZALLENOR_DI_SetReferenceTriggerType(intptr_t hDevice, int32_t type) { return 0; }
int ZALLENOR_DI_SetDigitalStartTrigger(intptr_t hDevice, int32_t source, int32_t edge) { return 0; }
int ZALLENOR_DI_SetDigitalReferenceTrigger(intptr_t hDevice, int32_t source, int32_t edge) { return 0; }
int ZALLENOR_DI_SendSoftTrigger(intptr_t hDevice, int32_t triggerMode) { return 0; }
int ZALLENOR_DI_Start(intptr_t hDevice) { board.diIndex = 0; return 0; }
int ZALLENOR_DI_Stop(intptr_t hDevice) { return 0; }

/* Finite: what is left of the samples to acquire; continuous: one second's worth. */
int ZALLENOR_DI_CheckBufferStatusEx(intptr_t hDevice, uint64_t *available, uint64_t *transfered, int32_t *overrun)
{
    if (board.diMode == 0)
        *available = board.diIndex < (uint64_t)board.diSamples ? board.diSamples - board.diIndex : 0;
    else
        *available = (uint64_t)board.diRate;
    *transfered = board.diIndex;
    *overrun = 0;
    return 0;
}

int ZALLENOR_DI_ReadData(intptr_t hDevice, uint32_t *buffer, uint32_t length, int32_t timeout, uint32_t *actual)
{
    for (uint32_t j = 0; j < length; j++, board.diIndex++)
        buffer[j] = board.doLen > 0 ? board.doData[board.diIndex % board.doLen] : packed_levels();
    *actual = length;
    return 0;
}

/* Port -1: the 8 lines of every port, port by port (48 bytes); else the 8 lines of that port. */
int ZALLENOR_DI_ReadSinglePoint(intptr_t hDevice, uint8_t *values, int32_t portID)
{
    if (portID >= 0)
        memcpy(values, board.lines[portID % PORTS], LINES);
    else
        memcpy(values, board.lines, PORTS * LINES);
    return 0;
}

int ZALLENOR_DO_AddLines(intptr_t hDevice, const int32_t *ports, uint32_t portNum) { add_ports(board.doPorts, &board.doCount, ports, portNum); return 0; }
int ZALLENOR_DO_SetMode(intptr_t hDevice, int32_t mode) { return 0; }
int ZALLENOR_DO_SetSampleClock(intptr_t hDevice, int32_t clockSource, int32_t terminal, double expectedRate) { return 0; }
int ZALLENOR_DO_SetUpdateRate(intptr_t hDevice, double updateRate, double *actualUpdateRate) { *actualUpdateRate = updateRate; return 0; }
int ZALLENOR_DO_SetSamplesToUpdate(intptr_t hDevice, int32_t samples) { return 0; }
int ZALLENOR_DO_SetStartTriggerType(intptr_t hDevice, int32_t type) { return 0; }
int ZALLENOR_DO_SetDigitalStartTrigger(intptr_t hDevice, int32_t source, int32_t edge) { return 0; }
int ZALLENOR_DO_SetOutputCompleteState(intptr_t hDevice, int32_t state) { return 0; }
int ZALLENOR_DO_SendSoftTrigger(intptr_t hDevice) { return 0; }
int ZALLENOR_DO_Start(intptr_t hDevice) { return 0; }
int ZALLENOR_DO_Stop(intptr_t hDevice) { board.doWritten = 0; return 0; }
int ZALLENOR_DO_WaitUntilDone(intptr_t hDevice, int32_t *done, int32_t timeout) { *done = 1; return 0; }

int ZALLENOR_DO_CheckBufferStatusEx(intptr_t hDevice, uint32_t *available, uint64_t *transfered, int32_t *overrun)
{
    *available = 2 * 1024 * 1024;
    *transfered = board.doWritten;
    *overrun = 0;
    return 0;
}

int ZALLENOR_DO_WriteData(intptr_t hDevice, const uint32_t *buffer, uint32_t length, int32_t timeout, uint32_t *actual)
{
    board.doData = realloc(board.doData, length * sizeof(uint32_t));
    memcpy(board.doData, buffer, length * sizeof(uint32_t));
    board.doLen = length;
    board.doWritten += length;
    *actual = length;
    return 0;
}

/* Port -1: 8 lines for each added port, in the order added; else the 8 lines of that port. */
int ZALLENOR_DO_WriteSinglePoint(intptr_t hDevice, const uint8_t *values, int32_t portID)
{
    if (portID >= 0)
        memcpy(board.lines[portID % PORTS], values, LINES);
    else
        for (int i = 0; i < board.doCount; i++)
            memcpy(board.lines[board.doPorts[i] % PORTS], values + i * LINES, LINES);
    board.doLen = 0;
    return 0;
}
