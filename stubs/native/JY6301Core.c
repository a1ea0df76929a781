/* Stand-in for the 6301 RTD card library JY6301Core.dll (008 SOLLAREX): one board, slot 0; every call succeeds, but
   a sample rate outside 0.275 to 800 S/s, a retrigger count set in a run that is not finite, and a Start while its
   run is going, are refused.
   Channel c at sample k is at 25 + 5 * (c + 1) * sin(2 pi k / 100) degrees C. Reads give that temperature, or
   (read data type 0) the resistance of a 100 ohm RTD of the set type at it: 100 (1 + A t + B t^2 + C (t - 100) t^3),
   the C term below 0 degrees only, with the coefficients of the part's own convertors. The driver's bools are 4 bytes.
   A finite or continuous run gets its samples at the sample rate since Start, a finite one up to its samples to acquire:
   a read, or the wait for a finite run's end, waits (up to its timeout) until they are there. */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

/* A, B, C per RTD type, in the order of SOLLAREX.RTDType: TCR3851, TCR3916, TCR3920, TCR3911, TCR3928. */
static const double coefficients[5][3] = {
    { 3.9083e-3, -5.775e-7, -4.183e-12 },
    { 3.9739e-3, -5.8700e-7, -4.4e-12 },
    { 3.9787e-3, -5.8686e-7, -4.167e-12 },
    { 3.9692e-3, -5.8495e-7, -4.233e-12 },
    { 3.9888e-3, -5.9150e-7, -3.85e-12 },
};

static struct {
    int mode, count, running, rtdType, dataType;
    uint32_t ids[32];
    uint32_t samplesToAcquire;
    double sampleRate, t0;
    uint64_t index;
} board = { .sampleRate = 1, .samplesToAcquire = 1, .dataType = 1 };

#define HANDLE ((intptr_t)0x6301)

static double temperature(uint64_t k, uint32_t channel)
{
    return 25 + 5.0 * (channel + 1) * sin(2 * M_PI * (double)(k % 100) / 100);
}

static double value(uint64_t k, uint32_t channel)
{
    double t = temperature(k, channel);
    if (board.dataType == 1)
        return t;
    const double *c = coefficients[board.rtdType >= 0 && board.rtdType < 5 ? board.rtdType : 0];
    return 100 * (1 + c[0] * t + c[1] * t * t + (t < 0 ? c[2] * (t - 100) * t * t * t : 0));
}

int SOLLAREX_Open(int slotNumber, intptr_t *hDevice)
{
    if (slotNumber != 0)
        return -10001;
    *hDevice = HANDLE;
    return 0;
}

int SOLLAREX_OpenByName(const char *cardName, intptr_t *hDevice)
{
    return strcmp(cardName, "Board0") == 0 ? SOLLAREX_Open(0, hDevice) : -10001;
}

int SOLLAREX_Close(intptr_t hDevice) { return 0; }
int SOLLAREX_GetDeviceID(intptr_t hDevice, int *deviceID) { *deviceID = 0x6301; return 0; }

int SOLLAREX_GetDeviceSerialNumber(intptr_t hDevice, char *serialNumber, int length)
{
    strncpy(serialNumber, "0000000001", length);
    return 0;
}

int SOLLAREX_AI_SetTerminalType(intptr_t hDevice, int terminalType) { return 0; }
int SOLLAREX_AI_SetRTDType(intptr_t hDevice, int type) { board.rtdType = type; return 0; }
int SOLLAREX_AI_SetReadDataType(intptr_t hDevice, int dataType) { board.dataType = dataType; return 0; }

int SOLLAREX_AI_EnableChannel(intptr_t hDevice, uint32_t count, const uint32_t *ids, const double *maxResistanceRange)
{
    board.count = (int)count;
    memcpy(board.ids, ids, count * sizeof(uint32_t));
    return 0;
}

static double actual_rate(double rate)
{
    return rate > 800 ? 800 : rate;
}

int SOLLAREX_AI_GetActualSampleRate(double rate, int rej60, int terminalType, const uint32_t *ids, uint32_t count,
                                    double *actual, int *rejOn)
{
    *actual = actual_rate(rate);
    *rejOn = 0;
    return 0;
}

int SOLLAREX_AI_SetSampleRate(intptr_t hDevice, double rate, int rej60, int clockSource, double *actual, int *rejOn)
{
    if (rate < 0.275 || rate > 800)
        return -10208;
    board.sampleRate = *actual = actual_rate(rate);
    *rejOn = 0;
    return 0;
}

int SOLLAREX_AI_SetSampleMode(intptr_t hDevice, uint32_t mode) { board.mode = (int)mode; return 0; }
int SOLLAREX_AI_SetSamplesToAcquire(intptr_t hDevice, uint32_t samples) { board.samplesToAcquire = samples; return 0; }
#define PACE_T0 board.t0
#define PACE_RATE board.sampleRate
#define PACE_FINITE (board.mode == 0)
#define PACE_SAMPLES board.samplesToAcquire
#define PACE_WAITS (board.mode == 0 || board.mode == 1)
#include "pace.h"

int SOLLAREX_AI_Start(intptr_t hDevice) { if (board.running) return -10008; board.running = 1; board.index = 0; board.t0 = now(); return 0; }
int SOLLAREX_AI_Stop(intptr_t hDevice) { board.running = 0; return 0; }

int SOLLAREX_AI_SetExternalSampleClockTerminal(intptr_t hDevice, int terminal) { return 0; }
int SOLLAREX_AI_SetStartTriggerType(intptr_t hDevice, int type) { return 0; }
int SOLLAREX_AI_SetDigitalStartTrigger(intptr_t hDevice, int source, int edge) { return 0; }
int SOLLAREX_AI_SetReferenceTriggerType(intptr_t hDevice, int type) { return 0; }
int SOLLAREX_AI_SetDigitalReferenceTrigger(intptr_t hDevice, int source, int edge) { return 0; }
int SOLLAREX_AI_SetAdvanceTriggerType(intptr_t hDevice, int type) { return 0; }
int SOLLAREX_AI_SetDigitalAdvanceTrigger(intptr_t hDevice, int source, int edge) { return 0; }
int SOLLAREX_AI_SetPreTriggerSamples(intptr_t hDevice, uint32_t samples) { return 0; }
int SOLLAREX_AI_SetReTriggerCount(intptr_t hDevice, uint32_t count) { return count > 0 && board.mode != 0 ? -10409 : 0; }
int SOLLAREX_AI_SendSoftTrigger(intptr_t hDevice, int triggerSel) { return 0; }
int SOLLAREX_SignalRouting(intptr_t hDevice, int destination, int source) { return 0; }
int SOLLAREX_DisconnectSignalRouting(intptr_t hDevice, int destination) { return 0; }
/* Finite: done once every sample to acquire is produced, waiting up to the timeout (ms, -1 none) for it. */
int SOLLAREX_AI_WaitUntilDone(intptr_t hDevice, int timeout, int32_t *done)
{
    if (board.mode == 0)
        wait_produced(board.samplesToAcquire, timeout);
    *done = board.mode != 0 || produced() >= board.samplesToAcquire;
    return 0;
}

/* What has been produced since Start and not read. */
int SOLLAREX_AI_CheckBufferStatusEx(intptr_t hDevice, uint64_t *available, uint64_t *transfered, int32_t *overflow)
{
    *available = produced() > board.index ? produced() - board.index : 0;
    *transfered = board.index;
    *overflow = 0;
    return 0;
}

/* Samples per channel; the buffer is channel-interleaved. */
int SOLLAREX_AI_ReadData(intptr_t hDevice, double *buffer, uint32_t length, int timeout, uint32_t *actual)
{
    wait_produced(board.index + length, timeout);
    for (uint32_t j = 0; j < length; j++, board.index++)
        for (int i = 0; i < board.count; i++)
            buffer[j * board.count + i] = value(board.index, board.ids[i]);
    *actual = length;
    return 0;
}

int SOLLAREX_AI_ReadSinglePoint(intptr_t hDevice, double *buffer, int channelID)
{
    uint32_t actual;
    return SOLLAREX_AI_ReadData(hDevice, buffer, 1, -1, &actual);
}

int SOLLAREX_AI_ReadSinglePointOfSpecifiedChannel(intptr_t hDevice, int chID, double *readValue)
{
    *readValue = value(board.index++, (uint32_t)chID);
    return 0;
}
