/* Stand-in for the 9702 arbitrary-waveform card library JY9702Core.dll (021 BelbeDex): one board, slot 0 (alias "Board0"),
   card id 1; every call succeeds. Settings are kept and read back (sample rate, channel delays); the last AO write is kept;
   generation reports the requested samples done; the 8 digital lines keep what DO last wrote and DI reads them back.
   The device list holds that one board. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define CARD_ID 1

static struct {
    int open, running, channelMask, samplesToWrite;
    uint32_t bufferLength;
    uint64_t written;
    double sampleRate, delay[2];
    void *data;                      /* the last AO write, as sent */
    size_t dataBytes;
    uint8_t lines[8];                /* digital line levels */
    uint8_t diLines[8], doLines[8];
    int diCount, doCount;
} board = { .sampleRate = 250e6, .channelMask = 3 };

/* One record of the device list, laid out as the import's JY9702DeviceInfo documents it (264 bytes). */
typedef struct {
    char aliasName[64];
    int32_t slotNumber;
    char serialNumber[33], model[65];
    char PlatformType[16], HardwareVer[16], FirmwareVer[16], FrameworkVer[16], DriverSetVer[16], ProductionDate[16];
} JY9702DeviceInfo;

/* Returns the number of records written: 1, the board in slot 0. */
int JY9702Core_GetDeviceList(JY9702DeviceInfo *deviceInfos, int deviceInfoLength)
{
    if (deviceInfoLength < 1)
        return 0;
    memset(deviceInfos, 0, sizeof *deviceInfos);
    strcpy(deviceInfos->aliasName, "Board0");
    strcpy(deviceInfos->serialNumber, "0000000001");
    strcpy(deviceInfos->model, "PXIe-9702");
    strcpy(deviceInfos->PlatformType, "PXIe");
    strcpy(deviceInfos->HardwareVer, "A1");
    strcpy(deviceInfos->FirmwareVer, "V1");
    return 1;
}

int JY9702Core_Open(int slotNumber, int *cardId)
{
    if (slotNumber != 0) {
        *cardId = -1;
        return -10001;
    }
    board.open = 1;
    *cardId = CARD_ID;
    return 0;
}

int JY9702Core_Open_WithAliasName(const char *aliasName, int *cardId)
{
    if (strcmp(aliasName, "Board0") != 0) {
        *cardId = -1;
        return -10001;
    }
    return JY9702Core_Open(0, cardId);
}

int JY9702Core_Close(int cardId) { board.open = 0; return 0; }
int JY9702Core_ConfigDeviceClock(int cardId, int clockSource, double refClkFreq, int workMode, int sampleClock) { return 0; }
int JY9702Core_ExportSignal(int cardId, int source, int destination) { return 0; }
int JY9702Core_ResetGPIO(int cardId) { return 0; }
int JY9702Core_DisableCalibration(int cardId, int disable) { return 0; }

/* AWG */
int JY9702Core_AWG_SendSoftwareTrigger(int cardId) { return 0; }
int JY9702Core_AWG_SetEnabledChannels(int cardId, int channelMask) { board.channelMask = channelMask; return 0; }
int JY9702Core_AWG_SetGenerationMode(int cardId, int generationMode) { return 0; }
int JY9702Core_AWG_Commit(int cardId) { return 0; }
int JY9702Core_AWG_SetOutputRange(int cardId, int ch0Range, int ch1Range) { return 0; }
int JY9702Core_AWG_Start(int cardId) { board.running = 1; return 0; }

int JY9702Core_AWG_Stop(int cardId)
{
    board.running = 0;
    board.written = 0;
    board.samplesToWrite = 0;
    return 0;
}

/* Generation is done at once: the samples to write (or all written, if more) count as generated. */
int JY9702Core_AWG_GetGenerationStatus(int cardId, int32_t *complete, uint64_t *samplesGenerated, uint32_t *availableBufferLength)
{
    *complete = 1;
    *samplesGenerated = (uint64_t)board.samplesToWrite > board.written ? (uint64_t)board.samplesToWrite : board.written;
    *availableBufferLength = board.bufferLength;
    return 0;
}

int JY9702Core_AWG_SetDigitalGain(int cardId, int channelMask, double digitalGain) { return 0; }
int JY9702Core_AWG_SetTriggerType(int cardId, int triggerType) { return 0; }
int JY9702Core_AWG_SetDigitalTrigger(int cardId, int digitalTriggerType, int digitalTriggerSource) { return 0; }
int JY9702Core_AWG_SetSampleRate(int cardId, double sampleRate) { board.sampleRate = sampleRate; return 0; }
int JY9702Core_AWG_GetSampleRate(int cardId, double *sampleRate) { *sampleRate = board.sampleRate; return 0; }

static int channel_count(void)
{
    return (board.channelMask & 1) + ((board.channelMask >> 1) & 1);
}

static int keep(const void *buffer, uint32_t samples, size_t sampleSize, uint32_t *actualSamples)
{
    size_t bytes = (size_t)samples * channel_count() * sampleSize;
    board.data = realloc(board.data, bytes);
    memcpy(board.data, buffer, bytes);
    board.dataBytes = bytes;
    board.written += samples;
    *actualSamples = samples;
    return 0;
}

int JY9702Core_AWG_WriteDataBinary16(int cardId, const void *dataBuffer, uint32_t samplesToWrite, uint32_t *actualSamples, int timeout)
{
    return keep(dataBuffer, samplesToWrite, sizeof(int16_t), actualSamples);
}

int JY9702Core_AWG_WriteDbl64(int cardId, const void *dataBuffer, uint32_t samplesToWrite, uint32_t *actualSamples, int timeout)
{
    return keep(dataBuffer, samplesToWrite, sizeof(double), actualSamples);
}

int JY9702Core_AWG_SetBufferLength(int cardId, uint32_t length) { board.bufferLength = length; return 0; }
int JY9702Core_AWG_SetSamplesToWrite(int cardId, int samplesToWrite) { board.samplesToWrite = samplesToWrite; return 0; }
int JY9702Core_AWG_SetDataSource(int cardId, int channelMask, int dataSource) { return 0; }

int JY9702Core_AWG_ConfigDDS(int cardId, int channelId, int waveType, double frequency, double amplitude, double offset,
                             double dutyCycle, double phaseOffset, double phaseCompare) { return 0; }

int JY9702Core_AWG_SetEnableInverseSinc(int cardId, int enableInverseSinc, int enableOverflowProtection) { return 0; }
int JY9702Core_AWG_SetEnableInterpolator(int cardId, int enableInterpolation) { return 0; }

int JY9702Core_AWG_SetChannelDelay(int cardId, double ch0Delay, double ch1Delay)
{
    board.delay[0] = ch0Delay;
    board.delay[1] = ch1Delay;
    return 0;
}

int JY9702Core_AWG_GetChannelDelay(int cardId, double *ch0Delay, double *ch1Delay)
{
    *ch0Delay = board.delay[0];
    *ch1Delay = board.delay[1];
    return 0;
}

int JY9702Core_AWG_SetBasebandModeEnabled(int cardId, int enabled) { return 0; }
int JY9702Core_AWG_SetCenterFrequency(int cardId, int channelMask, double frequency) { return 0; }
int JY9702Core_AWG_ConfigMultiBoardSync(int cardId, int syncMode) { return 0; }
int JY9702Core_AWG_SetSyncClkMode(int cardId, int syncMode) { return 0; }
int JY9702Core_AWG_SetSlaveSamplaClkSyncTrigger(int cardId, int syncTriggerSource) { return 0; }
int JY9702Core_AWG_ConfigPll(int cardId) { return 0; }
int JY9702Core_AWG_CheckPllStatus(int cardId) { return 0; }
int JY9702Core_AWG_HardwareSyncClkOutPre(int cardId) { return 0; }
int JY9702Core_AWG_HardwareSyncClkOutPost(int cardId) { return 0; }
int JY9702Core_AWG_ClkSyncSendSoftwareTrigger(int cardId) { return 0; }

/* DIO: lines are added in channel order; a -1 line id means "every added line, in that order". */
static void add_lines(uint8_t *dest, int *count, const uint8_t *lines, int lineCount)
{
    *count = lineCount > 8 ? 8 : lineCount;
    memcpy(dest, lines, *count);
}

int JY9702_DI_AddLines(int cardId, const uint8_t *lines, int lineCount) { add_lines(board.diLines, &board.diCount, lines, lineCount); return 0; }
int JY9702_DI_Start(int cardId) { return 0; }
int JY9702_DI_Stop(int cardId) { return 0; }

int JY9702_DI_ReadSinglePoint(int cardId, uint8_t *readValues, int lineID)
{
    if (lineID >= 0) {
        readValues[0] = board.lines[lineID & 7];
        return 0;
    }
    for (int i = 0; i < board.diCount; i++)
        readValues[i] = board.lines[board.diLines[i] & 7];
    return 0;
}

int JY9702_DO_AddLines(int cardId, const uint8_t *lines, int lineCount) { add_lines(board.doLines, &board.doCount, lines, lineCount); return 0; }
int JY9702_DO_Start(int cardId) { return 0; }
int JY9702_DO_Stop(int cardId) { return 0; }

int JY9702_DO_WriteSinglePoint(int cardId, const uint8_t *writeValues, int lineID)
{
    if (lineID >= 0) {
        board.lines[lineID & 7] = writeValues[0];
        return 0;
    }
    for (int i = 0; i < board.doCount; i++)
        board.lines[board.doLines[i] & 7] = writeValues[i];
    return 0;
}
