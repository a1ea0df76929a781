/* Stand-in for the USB-67230 driver library USB67230Core.dll (025_JYUSB67230/src/USB67230Import.cs):
   one module, number 0; DO lines are kept and DI lines read back what DO last wrote; a change of a
   DI line in the COS mask latches the lines and calls the registered callback once; counter 0/1 counts
   1000 edges per read since its last reset and measures (channel + 1) * 1000 Hz. */
#include <stdint.h>
#include <stddef.h>

#define CARD_ID 1
static uint32_t lines, init_pattern, cos_mask, cos_latch, counts[2];
static void (*cos_callback)(void);
static int cos_event = 1;

short UD_Register_Card(uint16_t type, uint16_t num) { return num == 0 ? CARD_ID : -1; }

short UD_CTR_ReadRisingEdgeCounter(uint16_t card, uint16_t ctr, uint32_t *value)
{
    *value = (counts[ctr & 1] += 1000);
    return 0;
}

short UD_CTR_ReadFrequency(uint16_t card, uint16_t ctr, double *value)
{
    *value = (ctr + 1) * 1000.0;
    return 0;
}

short UD_CTR_Control(uint16_t card, uint16_t ctr, uint32_t ctrl)
{
    if (ctrl & 2)
        counts[ctr & 1] = 0;
    return 0;
}

short UD_CTR_SetupMinPulseWidth(uint16_t card, uint16_t ctr, uint16_t ticks) { return 0; }

short UD_DI_ReadLine(uint16_t card, uint16_t port, uint16_t line, uint16_t *state)
{
    *state = (lines >> line) & 1;
    return 0;
}

short UD_DI_Control(uint16_t card, uint16_t port, uint32_t mask) { return 0; }

short UD_DI_SetupMinPulseWidth(uint16_t card, uint16_t ticks) { return 0; }

short UD_DI_SetCOSInterrupt32(uint16_t card, uint16_t port, uint32_t mask, void **event, int reset)
{
    cos_mask = mask;
    *event = mask ? &cos_event : NULL;
    return 0;
}

short UD_DI_GetCOSLatchData32(uint16_t card, uint16_t port, uint32_t *data)
{
    *data = cos_latch;
    return 0;
}

short UD_DIO_INT_EventMessage(uint16_t card, short mode, void *event, void *window, uint32_t message, void (*callback)(void))
{
    cos_callback = mode ? callback : NULL;
    return 0;
}

short UD_DO_WriteLine(uint16_t card, uint16_t port, uint16_t line, uint16_t state)
{
    uint32_t old = lines;
    lines = state ? lines | (1u << line) : lines & ~(1u << line);
    if (((old ^ lines) & cos_mask) && cos_callback) {
        void (*callback)(void) = cos_callback;
        cos_callback = NULL;
        cos_latch = lines;
        callback();
    }
    return 0;
}

short UD_DO_SetInitPattern(uint16_t card, uint16_t port, uint32_t *pattern)
{
    init_pattern = *pattern;
    return 0;
}

short UD_DO_GetInitPattern(uint16_t card, uint16_t port, uint32_t *pattern)
{
    *pattern = init_pattern;
    return 0;
}
