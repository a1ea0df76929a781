using System.Runtime.InteropServices;

namespace VALDERIX
{
    /// <summary>
    /// In time measure mode, measured data return form.
    /// </summary>
    public enum ValueReturnMode
    {
        /// <summary>
        /// Each measured data is the time difference between two rising edges of digital signal on 
        /// StartTerminal and StopTerminal.
        /// </summary>
        TwoValue, 

        /// <summary>
        /// Each measured data is the time difference between one rising edge and the previous rising
        /// of digital signal on StartTerminal.
        /// </summary>
        OneValue
    }
}
