using System;

namespace VALDERIX
{
    public sealed class QuadEncoder
    {
        /// <summary>
        /// Index reload is off, X1 encoding is used and the count starts from zero. A maps to the
        /// source terminal, B to aux and Z to gate.
        /// </summary>
        internal QuadEncoder(UInt32 channelID)
        {
            ZReloadEnabled = false;
            EncodingType = QuadEncodingType.X1;
            // InitialCount is also the value the count reloads to on a Z pulse when ZReloadEnabled
            // is true.
            InitialCount = 0;

            AInputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, channelID);
            ZInputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            BInputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Aux, channelID);
        }
        /// <summary>
        /// 可选参数如下：
        /// X1      表示 Up and Down are counted on rising edges of a only. 
        /// X2      表示 Up and Down are counted on rising and falling edges of a only. The other signal is used for direction.
        /// X4      表示 Up and Down are counted on rising and falling edges of both A and B signals.
        /// </summary>
        public QuadEncodingType EncodingType { get; set; }
        /// <summary>
        /// Indicates if the device automatically resets the count when an index pulse occurs. 
        /// This operates similar to Gate functionality on a counter. 
        /// If this property is set to True, the device automatically resets the count on the selected terminal (gate). 
        /// The device resets the count to a specific value determined by InitialCount property.
        /// </summary>
        public bool ZReloadEnabled { get; set; }
        /// <summary>
        /// Indicates the value to which the channel resets the count when an index pulse occurs. This value is used only for Z reset.
        /// </summary>
        public Int32 InitialCount { get; set; }
        /*  set and get pfi terminal number for QudEncoder.
         * 
         * PFI that should be used for QudEncoder                                                                   Termainal number
         * Channel 0-ISM mini-PCIe-5113(A)  :   A-->PFI0,          B-->PFI1,          Z-->PFI1                          1            3            3 
         * Channel 1-ISM mini-PCIe-5113(A)  :   A-->PFI8,          B-->PFI9,         Z-->PFI12                          9            11           13
        */
        public InputTerminal AInputTerminal { get; set; }

        public InputTerminal BInputTerminal { get; set; }

        /// <summary>
        /// Z is the index input that drives the reload when ZReloadEnabled is set.
        /// </summary>
        public InputTerminal ZInputTerminal { get; set; }
    }
    public sealed class TwoPulseEncoder         
    {
        /// <summary>
        /// This starts counting from zero, with up on the source terminal and down on the aux
        /// terminal. There is no index terminal, so the count never reloads.
        /// </summary>
        internal TwoPulseEncoder(UInt32 channelID)
        {
            InitialCount = 0;
            AInputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, channelID);
            BInputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Aux, channelID);
        }
        /// <summary>
        /// Indicates the initial count value of the channel.
        /// </summary>
        public Int32 InitialCount { get; set; }
        /*  set and get pfi terminal number for TwoPulseEncoder.
         * 
         * PFI that should be used for TwoPulseEncoder                                                              Termainal number
         * Channel 0-ISM mini-PCIe-5113(A)  :   Up-->PFI0,         Down-->PFI1                                           1            3 
         * Channel 1-ISM mini-PCIe-5113(A)  :   Up-->PFI8,         Down-->PFI9                                           9            11
        */
        public InputTerminal AInputTerminal { get; set; }
        public InputTerminal BInputTerminal { get; set; }        
        // no index input
    }
}
