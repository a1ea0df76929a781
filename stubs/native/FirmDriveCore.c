/* Stand-in for the device scanner FirmDriveCore.dll (010 ZENDEREX): one board is connected, in slot 0,
   with the record the card library stand-in (JY9516Core.c) gives for it. */
#include <stdint.h>
#include <string.h>

#pragma pack(push, 1)
typedef struct {
    int32_t VID, PID, slotNum, connected, reserved, fStreaming;
    char serialNumber[33], vendorName[65], model[65], aliasName[65];
    char PlatformType[16], HardwareVer[16], FirmwareVer[16], FrameworkVer[16], DriverSetVer[16], ProductionDate[16];
} FirmDriveInfo;
#pragma pack(pop)

/* Returns the number of records written: 1 for the board's vendor and product ID, else 0. */
int FirmDrive_ScanDevices(uint32_t vendorID, uint32_t productID, FirmDriveInfo *info, int numOfDevices)
{
    if (vendorID != 7722 || productID != 0x9516 || numOfDevices < 1)
        return 0;
    memset(info, 0, sizeof *info);
    info->VID = 7722;
    info->PID = 0x9516;
    info->connected = 1;
    strcpy(info->serialNumber, "0000000001");
    strcpy(info->aliasName, "Board0");
    strcpy(info->PlatformType, "PXIe");
    strcpy(info->HardwareVer, "A2");
    strcpy(info->FirmwareVer, "V83");
    return 1;
}
