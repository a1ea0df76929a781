/* Stand-in for the 6302 thermocouple card library JY6302Core.dll (009 SOLLEREL): one board, slot 0; every call
   succeeds but a Start while its run is going, and both terminal blocks are connected. Channel c at sample k reads the EMF 1e-4 * (c + 1) * (1 + sin(2 pi k / 100))
   volts; its reference junction reads 25 + 0.1 * c degrees C from the board, or the user's temperature for it once
   user cold-junction data is enabled. The driver's bools (no MarshalAs) are 4 bytes. A finite or continuous run gets its
   samples at the sample rate since Start, a finite one up to its samples to acquire: a read, or the wait for a finite
   run's end, waits (up to its timeout) until they are there. */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

static struct {
    int mode, count, running, userCJ;
    uint32_t ids[32];
    double userRJ[32], maxBounce, invalidBounce;
    uint32_t samplesToAcquire;
    double sampleRate, t0;
    uint64_t index, rjIndex;
} board = { .sampleRate = 1, .samplesToAcquire = 1, .maxBounce = 1, .invalidBounce = 20 };

#define HANDLE ((intptr_t)0x6302)

static double emf(uint64_t k, uint32_t channel)
{
    return 1e-4 * (channel + 1) * (1 + sin(2 * M_PI * (double)(k % 100) / 100));
}

static double rj(int i)
{
    return board.userCJ ? board.userRJ[i] : 25 + 0.1 * board.ids[i];
}

int SOLLEREL_Open(int slotNumber, intptr_t *hDevice)
{
    if (slotNumber != 0)
        return -10001;
    *hDevice = HANDLE;
    return 0;
}

int SOLLEREL_OpenByName(const char *cardName, intptr_t *hDevice)
{
    return strcmp(cardName, "Board0") == 0 ? SOLLEREL_Open(0, hDevice) : -10001;
}

int SOLLEREL_Close(intptr_t hDevice) { return 0; }
int SOLLEREL_GetDeviceID(intptr_t hDevice, int *deviceID) { *deviceID = 0x6302; return 0; }

int SOLLEREL_GetDeviceSerialNumber(intptr_t hDevice, char *serialNumber, int length)
{
    strncpy(serialNumber, "0000000001", length);
    return 0;
}

int SOLLEREL_AI_EnableChannel(intptr_t hDevice, uint32_t count, const uint32_t *ids, const uint32_t *range, const uint32_t *type)
{
    board.count = (int)count;
    memcpy(board.ids, ids, count * sizeof(uint32_t));
    return 0;
}

static double actual_rate(double rate)
{
    return rate > 800 ? 800 : rate;
}

int SOLLEREL_AI_GetActualSampleRate(double rate, int rej60, const uint32_t *ids, uint32_t count, double *actual, int *rejOn)
{
    *actual = actual_rate(rate);
    *rejOn = 0;
    return 0;
}

int SOLLEREL_AI_SetSampleRate(intptr_t hDevice, double rate, int rej60, int clockSource, double *actual, int *rejOn)
{
    board.sampleRate = *actual = actual_rate(rate);
    *rejOn = 0;
    return 0;
}

int SOLLEREL_AI_SetSampleMode(intptr_t hDevice, uint32_t mode) { board.mode = (int)mode; return 0; }
int SOLLEREL_AI_SetSamplesToAcquire(intptr_t hDevice, uint32_t samples) { board.samplesToAcquire = samples; return 0; }
int SOLLEREL_AI_EnableCJUserData(intptr_t hDevice, int32_t enable) { board.userCJ = enable; return 0; }

int SOLLEREL_AI_SetUserRJTemperature(intptr_t hDevice, uint32_t index, double temperature)
{
    if (index < 32)
        board.userRJ[index] = temperature;
    return 0;
}

#define PACE_T0 board.t0
#define PACE_RATE board.sampleRate
#define PACE_FINITE (board.mode == 0)
#define PACE_SAMPLES board.samplesToAcquire
#define PACE_WAITS (board.mode == 0 || board.mode == 1)
#include "pace.h"

int SOLLEREL_AI_Start(intptr_t hDevice) { if (board.running) return -10008; board.running = 1; board.index = board.rjIndex = 0; board.t0 = now(); return 0; }
int SOLLEREL_AI_Stop(intptr_t hDevice) { board.running = 0; return 0; }

int SOLLEREL_AI_SetExternalSampleClockTerminal(intptr_t hDevice, int terminal) { return 0; }
int SOLLEREL_AI_EnableNonTCMode(intptr_t hDevice, int32_t enable) { return 0; }
int SOLLEREL_AI_SetStartTriggerType(intptr_t hDevice, int type) { return 0; }
int SOLLEREL_AI_SetDigitalStartTrigger(intptr_t hDevice, int source, int edge) { return 0; }
int SOLLEREL_AI_SetReferenceTriggerType(intptr_t hDevice, int type) { return 0; }
int SOLLEREL_AI_SetDigitalReferenceTrigger(intptr_t hDevice, int source, int edge) { return 0; }
int SOLLEREL_AI_SetAdvanceTriggerType(intptr_t hDevice, int type) { return 0; }
int SOLLEREL_AI_SetDigitalAdvanceTrigger(intptr_t hDevice, int source, int edge) { return 0; }
int SOLLEREL_AI_SetPreTriggerSamples(intptr_t hDevice, uint32_t samples) { return 0; }
int SOLLEREL_AI_SetReTriggerCount(intptr_t hDevice, int count) { return 0; }
int SOLLEREL_AI_SendSoftTrigger(intptr_t hDevice, int triggerSel) { return 0; }
int SOLLEREL_SignalRouting(intptr_t hDevice, int destination, int source) { return 0; }
int SOLLEREL_DisconnectSignalRouting(intptr_t hDevice, int destination) { return 0; }
int SOLLEREL_EnableCJDebouncedData(intptr_t hDevice, int32_t enable) { return 0; }
int SOLLEREL_SetCJUpdateDataTimeout(intptr_t hDevice, int timeout) { return 0; }
int SOLLEREL_ResetDebouncer(intptr_t hDevice) { return 0; }
int SOLLEREL_SetCJMaxBounce(intptr_t hDevice, double bounce) { board.maxBounce = bounce; return 0; }
int SOLLEREL_GetCJMaxBounce(intptr_t hDevice, double *bounce) { *bounce = board.maxBounce; return 0; }
int SOLLEREL_SetCJInvalidBounce(intptr_t hDevice, double bounce) { board.invalidBounce = bounce; return 0; }
int SOLLEREL_GetCJInvalidBounce(intptr_t hDevice, double *bounce) { *bounce = board.invalidBounce; return 0; }
int SOLLEREL_GetCJDebouncingStatus(intptr_t hDevice, int block, int32_t *isNormal) { *isNormal = 1; return 0; }
int SOLLEREL_GetTerminalBlockConnectionStatus(intptr_t hDevice, int block, int32_t *connected) { *connected = 1; return 0; }
int SOLLEREL_AI_Diagnose(intptr_t hDevice, int *sampleIgnored) { *sampleIgnored = 0; return 0; }
/* Finite: done once every sample to acquire is produced, waiting up to the timeout (ms, -1 none) for it. */
int SOLLEREL_AI_WaitUntilDone(intptr_t hDevice, int timeout, int32_t *done)
{
    if (board.mode == 0)
        wait_produced(board.samplesToAcquire, timeout);
    *done = board.mode != 0 || produced() >= board.samplesToAcquire;
    return 0;
}

/* What has been produced since Start and not read. */
int SOLLEREL_AI_CheckBufferStatusEx(intptr_t hDevice, uint64_t *available, uint64_t *transfered, int32_t *overflow)
{
    *available = produced() > board.index ? produced() - board.index : 0;
    *transfered = board.index;
    *overflow = 0;
    return 0;
}

/* Samples per channel; the buffers are channel-interleaved. */
int SOLLEREL_AI_ReadMeasuringJuctionData(intptr_t hDevice, double *buffer, uint32_t length, int timeout, uint32_t *actual)
{
    wait_produced(board.index + length, timeout);
    for (uint32_t j = 0; j < length; j++, board.index++)
        for (int i = 0; i < board.count; i++)
            buffer[j * board.count + i] = emf(board.index, board.ids[i]);
    *actual = length;
    return 0;
}

int SOLLEREL_AI_ReadReferenceJunctionData(intptr_t hDevice, double *buffer, uint32_t length, int timeout, uint32_t *actual)
{
    wait_produced(board.rjIndex + length, timeout);
    for (uint32_t j = 0; j < length; j++, board.rjIndex++)
        for (int i = 0; i < board.count; i++)
            buffer[j * board.count + i] = rj(i);
    *actual = length;
    return 0;
}

int SOLLEREL_AI_ReadMeasuringJunctionSinglePoint(intptr_t hDevice, double *buffer)
{
    uint32_t actual;
    return SOLLEREL_AI_ReadMeasuringJuctionData(hDevice, buffer, 1, -1, &actual);
}

int SOLLEREL_AI_ReadReferenceJunctionSinglePoint(intptr_t hDevice, double *buffer)
{
    uint32_t actual;
    return SOLLEREL_AI_ReadReferenceJunctionData(hDevice, buffer, 1, -1, &actual);
}

/* Per channel; any value but 0 (short) and 0x00FFFFFF (open) is a connected thermocouple. */
int SOLLEREL_AI_DetectOpenThermocouple(intptr_t hDevice, int burnout, int samples, int *buf, int timeout)
{
    for (int i = 0; i < board.count; i++)
        buf[i] = 1;
    return 0;
}
