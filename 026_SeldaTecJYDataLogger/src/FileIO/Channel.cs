/*
 * Describes one channel of a group as a settable record that XML serialization saves and loads. It
 * holds a name, resource, ids, range, terminal, the values K and Bias, limits and unit.
 */
using System;

namespace SeldaTec.JY.DataLogger.FileIO
{
    [Serializable]
    public class Channel
    {
        public string Name { get; set; }

        private Group _parent;
        /// <summary>
        /// Kept out of the XML so a saved channel does not write its owning group again. Only code
        /// in this assembly can assign it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Group Parent
        {
            get
            {
                return _parent;
            }
            internal set
            {
                _parent = value;
            }
        }
        private string resource;

        public string Resource
        {
            get { return resource; }
            set { resource = value; }
        }

        public int ChannelId { get; set; }
        public int ChannelBytes { get; set; }

        public double HighRange { get; set; }

        public double LowRange { get; set; }
        /// <summary>
        /// 物理通道号
        /// </summary>
        public int Terminal { get; set; }

        public double K { get; set; }
        public double Bias { get; set; }

        public double Min { get; set; }
        public double Max { get; set; }
        public string Unit { get; set; }

        public Channel()
        {
            // Name and Resource start as empty strings rather than null; all numeric members stay
            // at zero.
            Name = "";
            Resource = "";
            ChannelId = 0;
            Terminal = 0;
        }

    }
}
