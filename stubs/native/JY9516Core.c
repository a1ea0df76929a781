/* Stand-in for the 9516 card library JY9516Core.dll (010 ZENDEREX): one board, slot 0; every call succeeds.
   Reads give channel c at sample k the voltage 0.01 * (c + 1) * sin(2 pi k / 100); raw reads give the same
   voltage as a signed 32-bit code of the channel's range (code = volts / (range * 1.024 / 2^31)). A finite or
   continuous run gets its samples at the sample rate since Start, a finite one up to its samples to acquire: a read,
   or the wait for a finite run's end, waits (up to its timeout) until they are there. */
#include <math.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

#pragma pack(push, 1)
typedef struct {
    int32_t VID, PID, slotNum, connected, reserved, fStreaming;
    char serialNumber[33], vendorName[65], model[65], aliasName[65];
    char PlatformType[16], HardwareVer[16], FirmwareVer[16], FrameworkVer[16], DriverSetVer[16], ProductionDate[16];
} FirmDriveInfo;
#pragma pack(pop)

static struct {
    int open, running, mode, count, ids[16], ranges[16];
    int32_t samplesToAcquire;
    double sampleRate, t0;
    uint64_t index;
} board = { .sampleRate = 256e3, .samplesToAcquire = 100 };

#define HANDLE ((intptr_t)0x9516)

static double volts(uint64_t k, int channel)
{
    return 0.01 * (channel + 1) * sin(2 * M_PI * (double)(k % 100) / 100);
}

static double code_volts(int range)
{
    return 0.3125 * (1 << range) * 1.024 / 2147483648.0;
}

int ZENDEREX_Open(int32_t slotNumber, intptr_t *hDevice)
{
    if (slotNumber != 0)
        return -10001;
    board.open = 1;
    *hDevice = HANDLE;
    return 0;
}

int ZENDEREX_OpenByName(const char *cardName, intptr_t *hDevice)
{
    return strcmp(cardName, "Board0") == 0 ? ZENDEREX_Open(0, hDevice) : -10001;
}

int ZENDEREX_Close(intptr_t hDevice) { board.open = 0; return 0; }
int ZENDEREX_Init(intptr_t hDevice) { return 0; }

/* The board's record, as the device scan reports it too: firmware v1.2.3 (83) and hardware A2, which the driver accepts. */
int ZENDEREX_GetDeviceInfo(intptr_t hDevice, FirmDriveInfo *info)
{
    memset(info, 0, sizeof *info);
    info->VID = 7722;
    info->PID = 0x9516;
    info->connected = 1;
    strcpy(info->serialNumber, "0000000001");
    strcpy(info->aliasName, "Board0");
    strcpy(info->PlatformType, "PXIe");
    strcpy(info->HardwareVer, "A2");
    strcpy(info->FirmwareVer, "V83");
    return 0;
}

int ZENDEREX_AI_EnableChannel(intptr_t hDevice, uint32_t count, const int32_t *ids, const int32_t *range,
                              const int32_t *coupling, const int32_t *iepe, const int32_t *calEnabled)
{
    board.count = (int)count;
    for (int i = 0; i < board.count; i++) {
        board.ids[i] = ids[i];
        board.ranges[i] = range[i];
    }
    return 0;
}

int ZENDEREX_AI_SetSampleRate(intptr_t hDevice, double sampleRate) { board.sampleRate = sampleRate; return 0; }
int ZENDEREX_AI_SetSampleMode(intptr_t hDevice, int32_t mode) { board.mode = mode; return 0; }
int ZENDEREX_AI_SetSamplesToAcquire(intptr_t hDevice, int32_t samples) { board.samplesToAcquire = samples; return 0; }
#define PACE_T0 board.t0
#define PACE_RATE board.sampleRate
#define PACE_FINITE (board.mode == 0)
#define PACE_SAMPLES board.samplesToAcquire
#define PACE_WAITS (board.mode == 0 || board.mode == 1)
#include "pace.h"

int ZENDEREX_AI_Start(intptr_t hDevice) { board.running = 1; board.index = 0; board.t0 = now(); return 0; }
int ZENDEREX_AI_Stop(intptr_t hDevice) { board.running = 0; return 0; }

int ZENDEREX_AI_SetRefClkSrc(intptr_t hDevice, int32_t src) { return 0; }
int ZENDEREX_AI_Commit(intptr_t hDevice) { return 0; }
int ZENDEREX_AI_SetReferenceTriggerType(intptr_t hDevice, int32_t type) { return 0; }
int ZENDEREX_AI_SetDigitalReferenceTrigger(intptr_t hDevice, int32_t source, int32_t edge) { return 0; }
int ZENDEREX_AI_SetAnalogTrigger(intptr_t hDevice, uint32_t source, int32_t condition, double high, double low) { return 0; }
int ZENDEREX_AI_SetPreTriggerSamples(intptr_t hDevice, uint32_t samples) { return 0; }
int ZENDEREX_AI_SetReTriggerCount(intptr_t hDevice, int32_t count) { return 0; }
int ZENDEREX_AI_SendSoftwareTrigger(intptr_t hDevice, int32_t triggerSel) { return 0; }
int ZENDEREX_AI_ConfigSync(intptr_t hDevice, int32_t syncMode, int32_t routing) { return 0; }
int ZENDEREX_AI_Sync(intptr_t hDevice) { return 0; }
int ZENDEREX_RouteSignalToExport(intptr_t hDevice, int32_t destination, int32_t source) { return 0; }
int ZENDEREX_DisconnectSignalToExport(intptr_t hDevice, int32_t destination) { return 0; }
int ZENDEREX_AI_EnableCalibration(intptr_t hDevice, uint8_t enabled) { return 0; }
int ZENDEREX_AI_ClearCalibrationCoefficientsValidFlag(intptr_t hDevice) { return 0; }
int ZENDEREX_SetAD7768FChop(intptr_t hDevice, int32_t fchopDiv) { return 0; }
int ZENDEREX_AI_SetBesselComp(intptr_t hDevice, uint8_t enable) { return 0; }
int ZENDEREX_AI_ConfigHPF(intptr_t hDevice, uint32_t mask, double cutoff, int32_t order) { return 0; }
int ZENDEREX_AI_SetLPFMode(intptr_t hDevice, int32_t mode) { return 0; }
int ZENDEREX_DAC_SetPowerDown(intptr_t hDevice, uint8_t powerDown) { return 0; }
int ZENDEREX_DAC_SetOutputVoltage(intptr_t hDevice, double voltage) { return 0; }
int ZENDEREX_DAC_ClearCalibrationCoefficientsValidFlag(intptr_t hDevice) { return 0; }

int ZENDEREX_GetBoardTemperature(intptr_t hDevice, double *temperature) { *temperature = 25; return 0; }

int ZENDEREX_AI_ParseSampleRate(double sampleRate, int32_t mode, double *mclk, double *fMod, double *dclk, int32_t *adcDec,
                                int32_t *fpgaDec, int32_t *filterType, uint8_t *sinc5, double *groupDelay)
{
    *mclk = *fMod = *dclk = sampleRate;
    *adcDec = *fpgaDec = 1;
    *filterType = 0;
    *sinc5 = 0;
    *groupDelay = 0;
    return 0;
}

/* What has been produced since Start and not read. */
static uint64_t available(void)
{
    return produced() > board.index ? produced() - board.index : 0;
}

int ZENDEREX_AI_CheckBufferStatus(intptr_t hDevice, uint64_t *availableSamples, uint64_t *transferedSamples, uint8_t *overflow)
{
    *availableSamples = available();
    *transferedSamples = board.index;
    *overflow = 0;
    return 0;
}

/* Running with every sample of a finite run produced: Done (128), else post-sampling (16); idle (1) when stopped. */
int ZENDEREX_AI_CheckRxStatus(intptr_t hDevice, int32_t *state)
{
    *state = !board.running ? 1 : board.mode == 0 && produced() >= (uint64_t)board.samplesToAcquire ? 128 : 16;
    return 0;
}

int ZENDEREX_AI_CheckSyncStatus(intptr_t hDevice, uint8_t *pll, uint8_t *adc) { *pll = *adc = 1; return 0; }
int ZENDEREX_AI_GetFilterState(intptr_t hDevice, uint8_t *settled) { *settled = 1; return 0; }
/* Finite: done once every sample to acquire is produced, waiting up to the timeout (ms, -1 none) for it. */
int ZENDEREX_AI_WaitUntilDone(intptr_t hDevice, int32_t timeout, uint8_t *done)
{
    if (board.mode == 0)
        wait_produced(board.samplesToAcquire, timeout);
    *done = board.mode != 0 || produced() >= (uint64_t)board.samplesToAcquire;
    return 0;
}
int ZENDEREX_AI_WaitUntilFilterSettled(intptr_t hDevice, int32_t timeout, uint8_t *settled) { *settled = 1; return 0; }

/* Samples per channel; the buffer is channel-interleaved. */
int ZENDEREX_AI_ReadData(intptr_t hDevice, double *buffer, uint32_t length, int32_t timeout, uint32_t *actual)
{
    wait_produced(board.index + length, timeout);
    for (uint32_t j = 0; j < length; j++, board.index++)
        for (int i = 0; i < board.count; i++)
            buffer[j * board.count + i] = volts(board.index, board.ids[i]);
    *actual = length;
    return 0;
}

int ZENDEREX_AI_ReadRawData(intptr_t hDevice, int32_t *buffer, uint32_t length, int32_t timeout, uint32_t *actual)
{
    wait_produced(board.index + length, timeout);
    for (uint32_t j = 0; j < length; j++, board.index++)
        for (int i = 0; i < board.count; i++)
            buffer[j * board.count + i] = (int32_t)lround(volts(board.index, board.ids[i]) / code_volts(board.ranges[i]));
    *actual = length;
    return 0;
}

int ZENDEREX_AI_ReadSinglePoint(intptr_t hDevice, double *buffer)
{
    uint32_t actual;
    return ZENDEREX_AI_ReadData(hDevice, buffer, 1, -1, &actual);
}

/* Header word per channel; 0: nothing out of range. */
int ZENDEREX_AI_ReadSingleHeader(intptr_t hDevice, int32_t *header)
{
    memset(header, 0, sizeof(int32_t) * board.count);
    return 0;
}

/* Status per channel; 0: normal. */
int ZENDEREX_AI_DetectIEPEConnection(intptr_t hDevice, int32_t *status)
{
    memset(status, 0, sizeof(int32_t) * board.count);
    return 0;
}
