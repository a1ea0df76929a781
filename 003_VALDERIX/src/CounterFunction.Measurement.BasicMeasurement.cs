using System;

namespace VALDERIX
{
    public sealed class PauseTrigger                
    {
        internal PauseTrigger()
        {
            // The pause trigger starts with no active polarity, so pausing stays off until one is
            // chosen.
            ActivePolarity = LevelPolarity.None;
        }
        public LevelPolarity ActivePolarity{ get; set; }
        public InputTerminal Terminal { get; set; }
    }
    public sealed class FrequencyMeas
    {
        /// <summary>
        /// Every measurement starts on the internal 100 MHz timebase, with its input on the
        /// channel's gate terminal and its external timebase terminal on the channel's source
        /// terminal.
        /// </summary>
        internal FrequencyMeas(UInt32 channelID)
        {
            Timebase = new CITimebase();
            Timebase.Source = CITimebaseSource.Internal100MHz;
            // The default terminal comes back untyped and is cast to InputTerminal, so the lookup
            // for Gate must return an input terminal.
            this.InputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            // The external terminal is filled in even while Source is internal, so switching to
            // External only needs Frequency set as well.
            Timebase.External.Terminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, channelID);
        }
        
        /// <summary>
        /// This property selects source of the frequency measurement timebase.
        /// If you set the source of Timebase to External, you must configure the External.Terminal and External.Frequency.
        /// </summary>
        public CITimebase Timebase { get; set; }
        /* set and get pfi terminal number for selected frequency measurement type
         * 
         * PFI that should be used for Frequency measurement                                                            Termainal number
         * Channel 0-ISM mini-PCIe-5113(A)  :   PFI0/PFI1/PFI2/PFI3                                                     1/3/5/7
         * Channel 1-ISM mini-PCIe-5113(A)  :   PFI4/PFI5/PFI6/PFI7                                                     9/11/13/15
         * 
        */
        public InputTerminal InputTerminal { get; set; }

    }
    
    /// <summary>
    /// Measures period. Period is the time duration between the edges of a periodic input signal.
    /// If  you set the source of Timebase to External,you must configure the External.Terminal and External.Frequency.
    /// </summary>
    public sealed class PeriodMeas                  
    {
        
        /// <summary>
        /// This uses the same defaults as FrequencyMeas: the 100 MHz internal timebase, the gate
        /// terminal as input and the source terminal for an external timebase.
        /// </summary>
        internal PeriodMeas(UInt32 channelID)
        {
            Timebase = new CITimebase();
            Timebase.Source = CITimebaseSource.Internal100MHz;
            this.InputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            Timebase.External.Terminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, channelID);
        }
        /// <summary>
        ///  Select source of the period measurement timebase.
        /// </summary>
        public CITimebase Timebase { get; set; }


        /// <summary>
        /// set and get pfi terminal number for selected Period measurement type.
        /// ISM mini-Pcie-5113(A) Period measurement use the multiplexing PFI signal for the CLK. 
        /// That is: PFI0 is Pulse Width measurement gate and 
        /// PFI1 is the Period measurement Clock   Therefore the InputTerminal of Period measurement lists in the followdown translate
        /// PFI that should be used for Period Measurement                                                           Termainal number
        /// Channel 0-ISM mini-PCIe-5113(A)  :   PFI1                                                                      3
        /// Channel 1-ISM mini-PCIe-5113(A)  :   PFI5                                                                      11
        /// </summary>
        public InputTerminal InputTerminal { get; set; }

    }
    /// <summary>
    /// Measures Pulse width. A pulse width is the time duration of either the high or low state of 
    ///  a single pulse of a pulse train.  (PFI0 PFI8)
    /// </summary>
    public sealed class PulseMeas                 
    {

        /// <summary>
        /// StartingEdge defaults to Rising; this selects which pulse level is measured.
        /// </summary>
        internal PulseMeas(UInt32 channelID)
        {
            Timebase = new CITimebase();
            Timebase.Source = CITimebaseSource.Internal100MHz;
            StartingEdge = EdgeType.Rising;
            this.InputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            Timebase.External.Terminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, channelID);
        }
        /// <summary>
        ///  Select source of the Pulse width measurement timebase.
        /// </summary>
        public CITimebase Timebase { get; set; }

        /// <summary>
        /// Selects whether to measure a high pulse or low pulse width.
        /// </summary>
        public EdgeType StartingEdge { get; set; }


        /*  set and get pfi terminal number for selected pulse width measurement type.
         * 
         * PFI that should be used for Pulse width Measurement                                                           Termainal number
         * Channel 0-ISM mini-PCIe-5113(A)  :   PFI0                                                                          1
         * Channel 1-ISM mini-PCIe-5113(A)  :   PFI8                                                                          9                                                
        */
        public InputTerminal InputTerminal { get; set; }

    }
    /// <summary>
    /// Measures Semi-Period. A semi-period is the time duration of either the high or low state of a 
    /// periodic input signal. 
    /// </summary>
    public sealed class SemiPeriodMeas             
    {
        /// <summary>
        /// This has the same defaults as PulseMeas: the 100 MHz internal timebase, a rising
        /// starting edge, the gate as input and the source for an external timebase.
        /// </summary>
        internal SemiPeriodMeas(UInt32 channelID)
        {
            Timebase = new CITimebase();
            Timebase.Source = CITimebaseSource.Internal100MHz;
            StartingEdge = EdgeType.Rising;
            this.InputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            Timebase.External.Terminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, channelID);

        }
        /// <summary>
        /// Select source of the Semi-Period measurement timebase.
        /// </summary>
        public CITimebase Timebase { get; set; }
        /// <summary>
        /// Selects whether to measure a high Semi-Period or low Semi-Period width.
        /// </summary>
        public EdgeType StartingEdge { get; set; }
        /*  set and get pfi terminal number for selected Semi Period  measurement type.
         * 
         * PFI that should be used for Semi Period Measurement                                                       Termainal number
         * Channel 0-ISM mini-PCIe-5113::       PFI0    PFI1  PFI2  PFI3                                                  1       3       5        7
         * Channel 1-ISM mini-PCIe-5113::       PFI4    PFI5  PFI6  PFI7                                                  9       11      13       15                                      
        */
        public InputTerminal InputTerminal { get; set; }

    }
    /// <summary>
    /// Measures Two Edge Separation. Two Edge separation is the amount of time (delta time) elapsed between two consecutive edges of two
    /// signals.
    /// </summary>
     public sealed class TwoEdgeSeparation          
    {
        /// <summary>
        /// The first edge comes from the channel's gate terminal and the second from its aux
        /// terminal. The mode defaults to OneValue, which returns a single reading.
        /// </summary>
        internal TwoEdgeSeparation(UInt32 channelID)
        {
            Timebase = new CITimebase();
            Timebase.Source = CITimebaseSource.Internal100MHz;
            FirstInputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            SecondInputTerminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Aux, channelID);
            Timebase.External.Terminal = (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, channelID);
            EdgeSeparationMode = ValueReturnMode.OneValue;

        }

        /// <summary>
        /// Select source of the TwoEdgeSeparation measurement timebase.
        /// </summary>
        public CITimebase Timebase { get; set; }
         /*  set and get pfi terminal number for selected Two Edge Separation measurement type.
         * 
         * PFI that should be used for Two Edge Separation measurement                           Termainal number
         *                                                                                       First          Second
         * Channel 0-ISM mini-PCIe-5113:  PFI0  PFI1  PFI2  PFI3                                    1             3
         Channel 0-ISM mini-PCIe-5113:  PFI0  PFI1  PFI2  PFI3                                    5             7
         Channel 1-ISM mini-PCIe-5113:  PFI4  PFI5  PFI6  PFI7                                    9             11 
         Channel 1-ISM mini-PCIe-5113:  PFI4  PFI5  PFI6  PFI7                                    13             15
        */
        public InputTerminal FirstInputTerminal { get; set; }

        /// <summary>
        /// The second signal's terminal, taken from the Aux interface by default.
        /// </summary>
        public InputTerminal SecondInputTerminal { get; set; }
        /// <summary>
        /// 示例值如下：
        /// OneValue     表示获取一个瞬时值
        /// TwoValus     表示获取两个值，这两个值之间的差值为平均值
        /// </summary>
        public ValueReturnMode EdgeSeparationMode { get; set; }            
    }
}
