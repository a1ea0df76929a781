namespace VALDERIX
{
    /// <summary>
    /// This class represents the external reference clock of a device.
    /// The property values of an ExternalReferenceClock object are initialized when a task is created.
    /// </summary>
    public sealed class ExternalReferenceClock
    {
        /// <summary>
        /// Holds only the terminal choice; nothing is sent to the hardware until the reference
        /// clock is committed.
        /// </summary>
        private ExternalReferenceClockTerminal _terminal;

        #region Properties
        /// <summary>
        /// Specifies the terminal where the reference clock signal is applied on the device.
        /// </summary>
        public ExternalReferenceClockTerminal Terminal
        {
            get
            {
                return _terminal;
            }

            set
            {
                _terminal = value;
            }
        }
        #endregion properties

    }
}
