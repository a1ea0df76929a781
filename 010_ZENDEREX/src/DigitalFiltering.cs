using System.Collections.Generic;

namespace ZENDEREX
{
    /// <summary>
    /// Represents the digital filtering settings.
    /// </summary>
    public sealed class AIDigitalFiltering
    {
        #region private fields
        /// <summary>
        /// The low pass digital filter settings.
        /// </summary>
        LowPassFilter _lpf;
        /// <summary>
        /// The high pass digital filter settings.
        /// </summary>
        HighPassFilter _hpf;
        /// <summary>
        /// Defaults to true and can be changed through WaitFilterSettle.
        /// </summary>
        bool _waitFilterSettle;
        /// <summary>
        /// The type of frequency of the first ADC chopping wave.
        /// </summary>
        internal ChoppingFrequency _choppoingFrequency;
        /// <summary>
        /// Flatness compensation settings.
        /// </summary>
        internal FlatnessCompensation _flatnessComp;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AIDigitalFiltering"/> class.
        /// </summary>
        internal AIDigitalFiltering()
        {
            // Defaults are Normal low pass mode, a 10 Hz second-order high pass filter on no
            // channels, chopping at fMod8, and flatness compensation on.
            this._lpf = new LowPassFilter();
            this._hpf = new HighPassFilter();
            this._waitFilterSettle = true;
            this._choppoingFrequency = ChoppingFrequency.fMod8;
            this._flatnessComp = new FlatnessCompensation();
        }

        #region public properties
        /// <summary>
        /// Gets the low pass digital filter settings.
        /// </summary>
        public LowPassFilter LPF
        {
            get
            {
                return this._lpf;
            }
        }

        /// <summary>
        /// Gets the high pass digital filter settings.
        /// </summary>
        public HighPassFilter HPF
        {
            get
            {
                return this._hpf;
            }
        }

        /// <summary>
        /// Indicates whether waiting the filter to settle before reading the analog input data.
        /// </summary>
        public bool WaitFilterSettle
        {
            get
            {
                return this._waitFilterSettle;
            }
            set
            {
                this._waitFilterSettle = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents the settings for flatness compensation.
    /// </summary>
    public sealed class FlatnessCompensation
    {
        #region private fields
        /// <summary>
        /// Indicates whether enable the flatnesscompensation function.
        /// </summary>
        bool _enabled;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatnessCompensation"/> class.
        /// </summary>
        internal FlatnessCompensation()
        {
            this._enabled = true;
        }

        #region public properties
        /// <summary>
        /// Indicates whether enable the flatness compensation function.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this._enabled;
            }
            set
            {
                this._enabled = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents the settings for low pass digital filter.
    /// </summary>
    public sealed class LowPassFilter
    {
        #region private fields
        /// <summary>
        /// The mode of low pass digital filter.
        /// </summary>
        LPFMode _mode;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LowPassFilter"/> class.
        /// </summary>
        internal LowPassFilter()
        {
            this._mode = LPFMode.Normal;
        }

        #region public properties
        /// <summary>
        /// Gets or sets the low pass digital filter mode.
        /// </summary>
        public LPFMode Mode
        {
            get
            {
                return this._mode;
            }
            set
            {
                this._mode = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents the settings for high pass digital filter.
    /// </summary>
    public sealed class HighPassFilter
    {
        #region private fields
        /// <summary>
        /// The cutoff frequency of the high pass filter in Hz
        /// </summary>
        double _cutoffFreq;
        /// <summary>
        /// The number of the filter order.
        /// </summary>
        HPFOrder _order;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HighPassFilter"/> class.
        /// </summary>
        internal HighPassFilter()
        {
            this._cutoffFreq = 10d;
            this._order = HPFOrder.TwoOrder;
            this.FilterEnabledChannels = new List<int>();
        }

        #region public properties
        /// <summary>
        /// Gets or sets the cutoff frequency of the high pass filter.
        /// </summary>
        public double CutoffFrequency
        {
            get
            {
                return this._cutoffFreq;
            }
            set
            {
                // Out-of-range values are clamped rather than rejected. For example, 5000 becomes
                // 2560 and 0.01 becomes 0.1. NaN fails both comparisons and is stored as is.
                if (value > 2560)
                {
                    this._cutoffFreq = 2560d;
                    return;
                }

                if (value < 0.1)
                {
                    this._cutoffFreq = 0.1;
                    return;
                }

                this._cutoffFreq = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of the filter order.
        /// </summary>
        public HPFOrder Order
        {
            get
            {
                return this._order;
            }
            set
            {
                this._order = value;
            }
        }

        /// <summary>
        /// Gets the channel indexes of these channel which are pfoduced by high pass filtering.
        /// </summary>
        public List<int> FilterEnabledChannels { get; }
        #endregion

        #region public method
        /// <summary>
        /// Enable filter to specific channel, or all channel when channel id is -1.
        /// </summary>
        public void EnableChannel(int chID)
        {
            // -1 rebuilds the list as channels 0 to 15 in order, so repeated calls never create
            // duplicates.
            if (chID == -1)
            {
                this.FilterEnabledChannels.Clear();
                for (int i = 0; i < JY9516Device.TotalNumberOfChannels; i++)
                {
                    this.FilterEnabledChannels.Add(i);
                }
                return;
            }

            // Any negative ID other than -1 is rejected here.
            if (chID < 0 || chID > (JY9516Device.TotalNumberOfChannels - 1))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID." +
                    " The valid channel ID is {0} to {1}.", 0, (JY9516Device.TotalNumberOfChannels - 1)));
            }

            // Enabling a channel that is already listed has no effect. This keeps each channel to
            // one entry and one mask bit.
            if (!this.FilterEnabledChannels.Exists(t => t == chID))
            {
                this.FilterEnabledChannels.Add(chID);
            }
        }

        /// <summary>
        /// Disable filter to specific channel, or all channel when channel id is -1.
        /// </summary>
        public void DisableChannel(int chID)
        {
            // -1 empties the list even when it is already empty, without throwing.
            if (chID == -1)
            {
                this.FilterEnabledChannels.Clear();
                return;
            }

            // Unlike EnableChannel, removing a channel that is not in the list throws. This
            // includes an ID outside 0 to 15.
            var ch = this.FilterEnabledChannels.FindIndex(t => t == chID);
            if (ch >= 0)
            {
                this.FilterEnabledChannels.RemoveAt(ch);
                return;
            }

            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                "Invalid channel ID or the channel has not been added.");
        }
        #endregion

        #region internal property
        /// <summary>
        /// Get the enable mask of the high pass filter.
        /// </summary>
        internal uint ChannelEnableMask
        {
            get
            {
                // Sets bit i for each listed channel. For example, channels 0 and 3 give 0x9. IDs
                // are at most 15, so every bit fits in the 32-bit mask.
                uint mask = 0;
                for (int i = 0; i < this.FilterEnabledChannels.Count; i++)
                {
                    mask |= ((uint)1 << this.FilterEnabledChannels[i]);
                }

                return mask;
            }
        }
        #endregion
    }
}
