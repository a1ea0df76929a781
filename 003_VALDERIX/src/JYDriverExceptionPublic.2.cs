namespace VALDERIX
{
    /// <summary>
    /// The exception code of driver.
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        /// <summary>
        /// Every error code other than UnKnown is negative, running from -10000 down to -10046
        /// without gaps.
        /// </summary>
        UnKnown = 0,
        InitializeFailed = -10000,
        TimeOut = -10001,
        ErrorParam = -10002,
        IncorrectCallOrder = -10003,
        CannotCall = -10004,
        UserBufferError = -10005,
        BufferOverflow = -10006,
        BufferDownflow = -10007,
        HardwareResourceReserved = -10008,
        /// <summary>
        /// Some members are lowercase, such as aiIsStart and adlinkErr, and a rename would break
        /// callers that use them by name.
        /// </summary>
        aiIsStart = -10009,
        RangeError = -10010,
        terminalCfgError = -10011,
        AddChnIdError = -10012,
        AddChnIdsError = -10013,
        IncorrectModeChoose = -10014,
        RawDataLenError = -10015,
        ErrorSamplesperChannel = -10016,
        UserBufferLenError = -10017,
        adlinkErr = -10018,
        ConfigDoubleBufferError = -10019,
        samplesPerChannelError = -10020,
        SampleOver = -10021,
        AOIncorrectCallOrder = -10022,
        AOIsStart = -10023,
        ErrorSampleToUpdate = -10024,
        AOUserBufferError = -10025,
        IncorrectWriteCallOrder = -10026,
        IncorrectWriteUseBuff = -10027,
        CountChanlIdError = -10028,
        CINotStart = -10029,
        CannotCallReadMeasure = -10030,
        ExternalClockRateError = -10031,
        DIOConfigError = -10032,
        CONotStart = -10033,
        LineNumError = -10034,
        DIBitLenError = -10035,
        DOLineNumError = -10036,
        /// <summary>
        /// NoError is -10037 and not 0, so a check for success has to compare against this member
        /// and not against zero.
        /// </summary>
        NoError = -10037,
        ConfigContAcqError = -10038,
        InterError = -10039,
        CallError = -10040,
        SignalExportDestinationInvalid = -10041,
        InvalidParameter = -10042,
        InvalidUserDataBuffer = -10043,
        ReadPointInvalid = -10044,
        NoChannelAdded = -10045,
        WritePointInvalid = -10046
    }
}
