/*
 * Named bits of the counter control word that JYUSB67230CITask.Start and ResetCounter build from
 * literals.
 */
namespace JYUSB67230
{
    enum USB_7250_7230_CTR
    {
        UD_CTR_Filter_Disable = 0x0,
        UD_CTR_Filter_Enable = 0x1,
        UD_CTR_Reset_Rising_Edge_Counter = 0x2,
        UD_CTR_Reset_Frequency_Counter = 0x4,
        UD_CTR_Polarity_Positive = 0x0,
        UD_CTR_Polarity_Negative = 0x8
    }
}
