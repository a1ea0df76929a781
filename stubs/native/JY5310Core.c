/* Stand-in for the 5312/5315 card library JY5310Core (005 PRITATIX): one card, slot 0, sixteen AI
   channels and eight DIO ports of two lines. Every call succeeds but an AI Start while its run is going.
   AI: sample n (from 0, running since AI_Start) of channel c is the raw code 1000*(c+1) + n%1000,
   or that code / 32767 * the channel's high range in volts. A finite or continuous task gets them at
   the sample rate since Start, a finite one up to its samples to acquire (a read waits for them, up to
   its timeout).
   DIO: DI single reads give back what DO last wrote on each port (a DO buffer's last sample sets
   the lines); buffered DI sample n is the number n. */
#include <stdint.h>
#include <string.h>
#include <time.h>

#define HANDLE ((void *)0x5310)
#define PORTS 16

static int ai_count, ai_ids[32], ai_mode, ai_running;
static double ai_high[32], ai_rate = 1, ai_t0;
static uint32_t ai_samples;
static uint64_t ai_n;
static int di_ports[PORTS], di_count, do_ports[PORTS], do_count, di_samples;
static uint8_t lines[PORTS][2];
static uint64_t di_n, do_written;

#define PACE_T0 ai_t0
#define PACE_RATE ai_rate
#define PACE_FINITE (ai_mode == 0)
#define PACE_SAMPLES ai_samples
#define PACE_WAITS (ai_mode == 0 || ai_mode == 1)
#include "pace.h"

int PRITATIX_Open(int slotNumber, void **hDevice)
{
    *hDevice = slotNumber == 0 ? HANDLE : 0;
    return slotNumber == 0 ? 0 : -1;
}

int PRITATIX_OpenByAliasName(const char *cardNumber, void **hDevice) { *hDevice = HANDLE; return 0; }
int PRITATIX_Close(void *hDevice) { return 0; }
int PRITATIX_SetDeviceProperty(void *hDevice, int devicePrepety) { return 0; }
int PRITATIX_SignalRouting(void *hDevice, int sourceSignal, int distination) { return 0; }
int PRITATIX_DisconnectSignalRouting(void *hDevice, int distination) { return 0; }
int PRITATIX_GetDeviceID(void *hDevice, int *deviceID) { *deviceID = 0x5315; return 0; }

int PRITATIX_GetDeviceSerialNumber(void *hDevice, unsigned char *serialNumber, int length)
{
    strncpy((char *)serialNumber, "5315000001", length);
    return 0;
}

int PRITATIX_SetDeviceReferenceClock(void *hDevice, uint32_t timeBaseSource) { return 0; }
int PRITATIX_SetDeviceStatusLed(void *hDevice, int enable, uint32_t frequency) { return 0; }
int PRITATIX_DisableDigitalTriggerDelay(void *hDevice, int enable) { return 0; }
int PRITATIX_DisableAICalibration(void *hDevice, int disable) { return 0; }
int PRITATIX_GetAICalibration(void *hDevice) { return 0; }

/* AI */
int PRITATIX_AI_EnableChannel(void *hDevice, uint32_t channelCount, uint8_t *channels, double *lowRegion, double *highRegion)
{
    ai_count = channelCount > 32 ? 32 : channelCount;
    for (int i = 0; i < ai_count; i++)
    {
        ai_ids[i] = channels[i];
        ai_high[i] = highRegion[i];
    }
    return 0;
}

int PRITATIX_AI_SetSampleClock(void *hDevice, int clockSource, int terminal, double externalClockRate) { return 0; }

int PRITATIX_AI_SetSampleRate(void *hDevice, double sampleRate, double *actualSampleRate)
{
    ai_rate = *actualSampleRate = sampleRate;
    return 0;
}

int PRITATIX_AI_SetMode(void *hDevice, uint32_t mode) { ai_mode = mode; return 0; }
int PRITATIX_AI_SetSamplesToAcquire(void *hDevice, uint32_t sampleToAcquire) { ai_samples = sampleToAcquire; return 0; }
int PRITATIX_AI_Start(void *hDevice) { if (ai_running) return -10008; ai_running = 1; ai_n = 0; ai_t0 = now(); return 0; }
int PRITATIX_AI_Stop(void *hDevice) { ai_running = 0; return 0; }

static int16_t raw(uint64_t n, int column) { return (int16_t)(1000 * (ai_ids[column] + 1) + n % 1000); }

int PRITATIX_AI_ReadRawData(void *hDevice, int16_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    wait_produced(ai_n + dataLength, timeOut);
    for (uint32_t i = 0; i < dataLength; i++, ai_n++)
        for (int c = 0; c < ai_count; c++)
            dataBuffer[i * ai_count + c] = raw(ai_n, c);
    *actualReadLength = dataLength;
    return 0;
}

int PRITATIX_AI_ReadData(void *hDevice, double *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    wait_produced(ai_n + dataLength, timeOut);
    for (uint32_t i = 0; i < dataLength; i++, ai_n++)
        for (int c = 0; c < ai_count; c++)
            dataBuffer[i * ai_count + c] = raw(ai_n, c) / 32767.0 * ai_high[c];
    *actualReadLength = dataLength;
    return 0;
}

int PRITATIX_AI_CheckBufferStatus(void *hDevice, uint64_t *avaliableSamples, int *overrun)
{
    *avaliableSamples = produced() > ai_n ? produced() - ai_n : 0;
    *overrun = 0;
    return 0;
}

int PRITATIX_AI_CheckBufferStatusEx(void *hDevice, uint64_t *avaliableSamples, uint64_t *transferedSamples, int *overrun)
{
    *transferedSamples = produced();
    return PRITATIX_AI_CheckBufferStatus(hDevice, avaliableSamples, overrun);
}

int PRITATIX_AI_SetStartTriggerType(void *hDevice, int triggerType) { return 0; }
int PRITATIX_AI_SetDigitalStartTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int PRITATIX_AI_SetAnalogWindowStartTrigger(void *hDevice, uint32_t source, int condition, double high, double low) { return 0; }
int PRITATIX_AI_SetAnalogEdgeStartTrigger(void *hDevice, uint32_t source, int condition, double threshold) { return 0; }
int PRITATIX_AI_SetAnalogHysteresisStartTrigger(void *hDevice, uint32_t source, int condition, double high, double low) { return 0; }
int PRITATIX_AI_SetReferenceTriggerType(void *hDevice, int triggerType) { return 0; }
int PRITATIX_AI_SetDigitalReferenceTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int PRITATIX_AI_SetAnalogWindowReferenceTrigger(void *hDevice, uint32_t source, int condition, double high, double low) { return 0; }
int PRITATIX_AI_SetAnalogEdgeReferenceTrigger(void *hDevice, uint32_t source, int condition, double threshold) { return 0; }
int PRITATIX_AI_SetAnalogHysteresisReferenceTrigger(void *hDevice, uint32_t source, int condition, double high, double low) { return 0; }
int PRITATIX_AI_SetPreTriggerSamples(void *hDevice, uint32_t preTriggerSamples) { return 0; }
int PRITATIX_AI_SetReTriggerCount(void *hDevice, uint64_t reTriggerCount) { return 0; }
int PRITATIX_AI_SendSoftTrigger(void *hDevice, int triggerMode) { return 0; }

/* DIO: portID -1 means, for a DO write, every port added, two values each in the order added;
   for a DI read, all eight ports, two values each by port number */
static void add_lines(int *list, int *count, int *port, uint32_t portNum)
{
    *count = portNum > PORTS ? PORTS : portNum;
    memcpy(list, port, *count * sizeof(int));
}

int PRITATIX_DI_AddLines(void *hDevice, int *port, uint32_t portNum) { add_lines(di_ports, &di_count, port, portNum); return 0; }
int PRITATIX_DO_AddLines(void *hDevice, int *port, uint32_t portNum) { add_lines(do_ports, &do_count, port, portNum); return 0; }

int PRITATIX_DI_ReadSinglePoint(void *hDevice, uint8_t *readValue, int portID)
{
    for (int k = 0; k < (portID < 0 ? 8 : 1); k++)
        memcpy(readValue + 2 * k, lines[(portID < 0 ? k : portID) % PORTS], 2);
    return 0;
}

int PRITATIX_DO_WriteSinglePoint(void *hDevice, uint8_t *writeValue, int portID)
{
    for (int k = 0; k < (portID < 0 ? do_count : 1); k++)
        memcpy(lines[(portID < 0 ? do_ports[k] : portID) % PORTS], writeValue + 2 * k, 2);
    return 0;
}

int PRITATIX_DI_Start(void *hDevice) { di_n = 0; return 0; }
int PRITATIX_DI_Stop(void *hDevice) { return 0; }
int PRITATIX_DO_Start(void *hDevice) { return 0; }
int PRITATIX_DO_Stop(void *hDevice) { do_written = 0; return 0; }

int PRITATIX_DI_CheckBufferStatus(void *hDevice, uint64_t *avaliableSamples, uint64_t *transferedSamples, int *overrun)
{
    *avaliableSamples = *transferedSamples = di_samples;
    *overrun = 0;
    return 0;
}

int PRITATIX_DI_SendSoftTrigger(void *hDevice, int triggerMode) { return 0; }
int PRITATIX_DI_SetMode(void *hDevice, int mode) { return 0; }
int PRITATIX_DI_SetSampleClock(void *hDevice, int clockSource, int terminal, double expectedRate) { return 0; }

int PRITATIX_DI_SetSampleRate(void *hDevice, double sampleRate, double *actualSampleRate)
{
    *actualSampleRate = sampleRate;
    return 0;
}

int PRITATIX_DI_SetSamplesToAcquire(void *hDevice, int samplesToAcquire) { di_samples = samplesToAcquire; return 0; }
int PRITATIX_DI_SetDigitalStartTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int PRITATIX_DI_SetStartTriggerType(void *hDevice, int triggerType) { return 0; }
int PRITATIX_DI_SetPreTriggerSamples(void *hDevice, uint32_t preTriggerSamples) { return 0; }
int PRITATIX_DI_SetDigitalReferenceTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int PRITATIX_DI_SetReferenceTriggerType(void *hDevice, int triggerType) { return 0; }

int PRITATIX_DI_ReadData(void *hDevice, uint16_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualReadLength)
{
    for (uint32_t i = 0; i < dataLength; i++)
        dataBuffer[i] = (uint16_t)di_n++;
    *actualReadLength = dataLength;
    return 0;
}

int PRITATIX_DO_CheckBufferStatus(void *hDevice, uint32_t *availableSamples, uint64_t *transferedSamples, int *overrun)
{
    *availableSamples = 16777216;
    *transferedSamples = do_written;
    *overrun = 0;
    return 0;
}

int PRITATIX_DO_SetMode(void *hDevice, int mode) { return 0; }
int PRITATIX_DO_SetSampleClock(void *hDevice, int clockSource, int terminal, double expectedRate) { return 0; }

int PRITATIX_DO_SetUpdateRate(void *hDevice, double updateRate, double *actualUpdateRate)
{
    *actualUpdateRate = updateRate;
    return 0;
}

int PRITATIX_DO_SetSamplesToUpdate(void *hDevice, int samplesToUpdate) { return 0; }
int PRITATIX_DO_SetDigitalStartTrigger(void *hDevice, int triggerSource, int triggerEdge) { return 0; }
int PRITATIX_DO_SetStartTriggerType(void *hDevice, int triggerType) { return 0; }
int PRITATIX_DO_SendSoftTrigger(void *hDevice) { return 0; }
int PRITATIX_DO_WaitUntilDone(void *hDevice, int *done, int timeOut) { *done = 1; return 0; }

int PRITATIX_DO_WriteData(void *hDevice, uint16_t *dataBuffer, uint32_t dataLength, int timeOut, uint32_t *actualWriteLength)
{
    for (int p = 0; dataLength > 0 && p < 8; p++)
        for (int j = 0; j < 2; j++)
            lines[p][j] = (dataBuffer[dataLength - 1] >> (2 * p + j)) & 1;
    do_written += dataLength;
    *actualWriteLength = dataLength;
    return 0;
}
